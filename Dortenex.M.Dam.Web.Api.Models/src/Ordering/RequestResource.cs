/*
 * Lists what one request asks for: named renditions, conversions, presets and an optional user
 * rendition configuration. A custom converter handles its JSON.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System.Collections.Generic;
    using Converters;
    using Newtonsoft.Json;

    [JsonConverter(typeof(RequestJsonConverter))]
    public class RequestResource
    {
        /// <summary>
        /// The three lists start empty, while the user rendition configuration stays null until it
        /// is set.
        /// </summary>
        public RequestResource()
        {
            this.Renditions = new List<string>();
            this.Conversions = new List<ConversionResource>();
            this.Presets = new List<string>();
        }

        [JsonProperty("renditions")]
        public IList<string> Renditions { get; set; }

        [JsonProperty("conversions")]
        public IList<ConversionResource> Conversions { get; set; }

        [JsonProperty("user_rendition_configuration")]
        public UserRenditionConfigurationResource UserRenditionConfiguration { get; set; }

        [JsonProperty("presets")]
        public IList<string> Presets { get; set; }
    }
}
