/*
 * Extends a job resource with progress counts, serialized as target_count and targets_completed,
 * and a link serialized as targets.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MassEditJobResource : JobResource
    {
        [JsonProperty("target_count")]
        public long TargetCount { get; set; }

        [JsonProperty("targets_completed")]
        public long TargetsCompleted { get; set; }

        [JsonProperty("targets")]
        public Link Targets { get; set; }
    }
}
