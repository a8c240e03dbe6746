/*
 * Request to send a template email to one address, with its variables kept as a raw JToken of any
 * shape.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class SendDummyEmailCommandResource : Resource
    {
        [JsonProperty("template_id")]
        public long TemplateId { get; set; }

        [JsonProperty("user_email")]
        public string UserEmail { get; set; }

        [JsonProperty("variables")]
        public JToken Variables { get; set; }

        /// <summary>
        /// This key is camelCase, unlike the snake_case keys above, so clients must send
        /// templateType.
        /// </summary>
        [JsonProperty("templateType")]
        public string TemplateType { get; set; }
    }
}
