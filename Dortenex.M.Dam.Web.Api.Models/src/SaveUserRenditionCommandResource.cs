namespace Dortenex.M.Dam.Web.Api.Models
{
    using System.Globalization;
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;
    using Dortenex.M.Dam.Web.Api.Models.Ordering;

    /// <summary>
    /// The save user rendition command resource.
    /// </summary>
    public class SaveUserRenditionCommandResource : Resource
    {
        /// <summary>
        /// Gets or sets the name of the user rendition.
        /// </summary>
        [JsonProperty("rendition_name")]
        public string RenditionName { get; set; }

        /// <summary>
        /// Gets or sets label that should be saved instead of name
        /// </summary>
        [JsonProperty("rendition_label")]
        public string RenditionLabel { get; set; }

        /// <summary>
        /// Gets or sets culture to be used to set label
        /// </summary>
        [JsonProperty("culture")]
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the description of the rendition
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets conversions to be applied
        /// </summary>
        [JsonProperty("conversions")]
        public ConversionResource Conversions { get; set; }

        /// <summary>
        /// Gets or sets asset id of the rendition
        /// </summary>
        [JsonProperty("asset_id")]
        public long AssetId { get; set; }

        /// <summary>
        /// Gets or sets rendition link id to identify if rendition is to be associated to an existing rendition link
        /// </summary>
        [JsonProperty("rendition_link_id")]
        public long? RenditionLinkId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rendition is to be refreshed
        /// </summary>
        [JsonProperty("force_refresh")]
        public bool ForceRefresh { get; set; }
    }
}
