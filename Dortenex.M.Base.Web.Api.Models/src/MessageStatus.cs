/*
 * Reports a message's status by queue name. The instance identifier, exception text and data
 * strings are optional and are left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MessageStatus
    {
        [JsonProperty("queue")]
        public string Queue { get; set; }
        
        [JsonProperty("instance_identifier", NullValueHandling = NullValueHandling.Ignore)]
        public string InstanceIdentifier { get; set; }

        [JsonProperty("exception", NullValueHandling = NullValueHandling.Ignore)]
        public string Exception { get; set; }
        
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public string Data { get; set; }
    }
}
