namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// The renditions for multiple entities.
    /// </summary>
    public class RenditionsAggregateResource : Resource
    {
        /// <summary>
        /// Gets or sets the target entity id.
        /// </summary>
        [JsonProperty("entity_id")]
        public long TargetEntityId { get; set; }

        /// <summary>
        /// Gets or sets a list of rendition resources. 
        /// </summary>
        [JsonProperty("renditions")]
        public IList<RenditionsResource> RenditionResources { get; set; }
    }
}
