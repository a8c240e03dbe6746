namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// The renditions.
    /// </summary>
    public class RenditionsResource : Resource
    {
        /// <summary>
        /// Gets or sets the rendition link information.
        /// </summary>
        [JsonProperty("rendition_link")]
        public RenditionLinkInfo RenditionLink { get; set; }

        /// <summary>
        /// Gets or sets the file location.
        /// </summary>
        [JsonProperty("file_location")]
        public FileLocation FileLocation { get; set; }

        /// <summary>
        /// Gets or sets the rendition status.
        /// </summary>
        [JsonProperty("rendition_status")]
        public string RenditionStatus { get; set; }

        /// <summary>
        /// Gets or sets the gateway link.
        /// </summary>
        [JsonProperty("gateway_link")]
        public Link GatewayLink { get; set; }

        /// <summary>
        /// Gets or sets the entityId of the user that created the rendition
        /// </summary>
        [JsonProperty("created_by", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the entityId of the user that modified the rendition
        /// </summary>
        [JsonProperty("modified_by", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }
    }
}
