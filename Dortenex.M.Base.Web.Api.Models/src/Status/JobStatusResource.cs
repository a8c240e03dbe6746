using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Job counts for one job type.
    /// </summary>
    public class JobStatusResource : Resource
    {
        /// <summary>
        /// The type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }
        /// <summary>
        /// The total.
        /// </summary>
        [JsonProperty("total")]
        public long Total { get; set; }
        /// <summary>
        /// The condition.
        /// </summary>
        [JsonProperty("condition")]
        public Dictionary<string, long> Condition { get; set; }

        /// <summary>
        /// The average pickup time in seconds.
        /// </summary>
        [JsonProperty("average_pickup_time_seconds")]
        public int AveragePickUpTimeSeconds { get; set; }
    }
}
