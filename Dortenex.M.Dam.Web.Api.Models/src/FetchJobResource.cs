/*
 * Extends the job resource with two progress counters and a link to the job's file list.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    public class FetchJobResource : JobResource
    {
        [JsonProperty("file_count")]
        public long FileCount { get; set; }

        [JsonProperty("files_completed")]
        public long FilesCompleted { get; set; }

        [JsonProperty("files")]
        public Link Files { get; set; }
    }
}
