/*
 * One search hit holding a link and an entity, each left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SearchDocumentResource : Resource
    {
        [JsonProperty("link", NullValueHandling = NullValueHandling.Ignore)]
        public Link Link { get; set; }

        [JsonProperty("entity", NullValueHandling = NullValueHandling.Ignore)]
        public EntityResource Entity { get; set; }
    }
}
