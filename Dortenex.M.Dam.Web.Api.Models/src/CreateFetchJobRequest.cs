/*
 * Carries the body for creating a fetch job, which targets one asset and passes its files as raw
 * JSON.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Dortenex.M.Base.Web.Api.Models;

    public class CreateFetchJobRequest
    {
        [JsonProperty("state_description")]
        public string StateDescription { get; set; }

        /// <summary>
        /// A null scope is left out of the serialized JSON instead of being written as null.
        /// </summary>
        [JsonProperty("scope", NullValueHandling = NullValueHandling.Ignore)]
        public string Scope { get; set; }

        [JsonProperty("asset")]
        public Link Asset { get; set; }

        [JsonProperty("files")]
        public JArray Files { get; set; }
    }
}
