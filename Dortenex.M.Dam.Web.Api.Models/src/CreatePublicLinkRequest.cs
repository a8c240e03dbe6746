/*
 * Carries the body for creating a public link to an asset rendition, with a relative URL.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    public class CreatePublicLinkRequest
    {
        [JsonProperty("relativeurl")]
        public string RelativeUrl { get; set; }

        [JsonProperty("rendition")]
        public string Rendition { get; set; }

        /// <summary>
        /// The expiration date stays a string, so deserializing does no date parsing or format
        /// check.
        /// </summary>
        [JsonProperty("expirationdate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("asset")]
        public Link Asset { get; set; }
    }
}
