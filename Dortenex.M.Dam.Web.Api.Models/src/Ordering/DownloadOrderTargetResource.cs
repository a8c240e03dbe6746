/*
 * Describes one target of a download order by linking to its entity.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    public class DownloadOrderTargetResource : Resource
    {
        [JsonProperty("entity")]
        public Link Entity { get; set; }
    }
}
