/*
 * Named setting whose value is a plain string, whose schema is kept as an untyped JSON token, and
 * which links to its category.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SettingResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("schema")]
        public JToken Schema { get; set; }

        [JsonProperty("category")]
        public Link Category { get; set; }
    }
}
