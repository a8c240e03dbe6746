using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MassEditTargetResource : TargetResource
    {
        /// <summary>
        /// Links the entity this target refers to, rather than embedding it.
        /// </summary>
        [JsonProperty("entity")]
        public Link Entity { get; set; }
    }
}
