/*
 * Holds two untyped JSON objects, written under the keys properties and relations, and leaves
 * either key out when it is null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Portal.Web.Api.Models.OpenApi
{
    public class ResourceView
    {
        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        public JObject Properties { get; set; }

        [JsonProperty("relations", NullValueHandling = NullValueHandling.Ignore)]
        public JObject Relations { get; set; }
    }
}
