namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// The delete user rendition command resource.
    /// </summary>
    public class DeleteUserRenditionCommandResource : Resource
    {
        /// <summary>
        /// Gets or sets asset id of the rendition
        /// </summary>
        [JsonProperty("asset_id")]
        public long AssetId { get; set; }

        /// <summary>
        /// Gets or sets the name of the user rendition.
        /// </summary>
        [JsonProperty("rendition_name")]
        public string RenditionName { get; set; }
    }
}
