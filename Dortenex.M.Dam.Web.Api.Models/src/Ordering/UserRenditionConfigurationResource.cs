/*
 * Holds a rendition label and description together with the culture that the text belongs to.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System.Globalization;
    using Newtonsoft.Json;

    public class UserRenditionConfigurationResource
    {
        [JsonProperty("label")]
        public string RenditionLabel { get; set; }

        [JsonProperty("culture")]
        public CultureInfo Culture { get; set; }

        [JsonProperty("description")]
        public string RenditionDescription { get; set; }
    }
}
