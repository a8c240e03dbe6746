namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using System.Collections.Generic;
    using System.Globalization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The rendition link information.
    /// </summary>
    public class RenditionLinkInfo
    {
        /// <summary>
        /// Gets or sets the id of the rendition link.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the rendition link.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the rendition link.
        /// </summary>
        [JsonProperty("description", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rendition link is a user rendition.
        /// </summary>
        [JsonProperty("is_user_rendition", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool? IsUserRendition { get; set; }

        /// <summary>
        /// Gets or sets the name of the permission that check if rendition can be returned.
        /// </summary>
        [JsonProperty("required_permissions", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string[] RequiredPermissions { get; set; }

        /// <summary>
        /// Gets or sets the processing configuration.
        /// </summary>
        [JsonProperty("processing_configuration", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public JToken ProcessingConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the labels for each supported culture of the rendition link.
        /// </summary>
        [JsonProperty("labels")]
        public IDictionary<CultureInfo, string> Labels { get; set; }

        /// <summary>
        /// Gets or sets the the watermarking information.
        /// </summary>
        [JsonProperty("watermarking")]
        public WatermarkInfo Watermarking { get; set; }
    }
}
