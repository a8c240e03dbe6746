/*
 * OptIn serialization writes only the raw statistics object and the inherited self link.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SearchResource : Resource
    {
        [JsonProperty("statistics")]
        public JObject Statistics { get; set; }
    }
}
