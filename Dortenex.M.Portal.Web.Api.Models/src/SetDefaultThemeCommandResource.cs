/*
 * Command body pairing an entity id with a page id; missing fields deserialize as 0.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class SetDefaultThemeCommandResource : Resource
    {
        [JsonProperty("entity_id")]
        public long EntityId { get; set; }

        [JsonProperty("page_id")]
        public long PageId { get; set; }
    }
}
