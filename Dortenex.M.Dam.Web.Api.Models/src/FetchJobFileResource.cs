/*
 * Describes one file of a fetch job, keeping the file itself as untyped JSON.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Dortenex.M.Base.Web.Api.Models;

    public class FetchJobFileResource : TargetResource
    {
        [JsonProperty("file")]
        public JToken File { get; set; }
    }
}
