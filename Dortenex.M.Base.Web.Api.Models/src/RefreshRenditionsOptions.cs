using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Options for a rendition refresh task. Unless set, only failed or missing renditions are
    /// refreshed, with history revisions and subfiles left out.
    /// </summary>
    public class RefreshRenditionsOptions
    {
        /// <summary>
        /// Gets or sets the list of identifiers of the renditions to refresh.
        /// </summary>
        [JsonProperty("renditions")]
        public List<string> Renditions { get; set; }

        /// <summary>
        /// Gets or sets the boolean indicating whether or not to refresh the renditions on all history
        /// revisions as part of the task.
        /// </summary>
        [JsonProperty("refreshHistory")]
        public bool RefreshHistory { get; set; }

        /// <summary>
        /// Gets or sets the boolean indicating whether or not to refresh the renditions on all subfiles
        /// as part of the task.
        /// </summary>
        [JsonProperty("refreshSubfiles")]
        public bool RefreshSubfiles { get; set; } = false;

        /// <summary>
        /// WhetherOnly refresh failed renditions.
        /// Gets or sets the boolean indicating whether or not to refresh renditions that previously
        /// failed or that don't exist yet.
        /// </summary>
        [JsonProperty("failedOnly")]
        public bool FailedOnly { get; set; } = true;

        /// <summary>
        /// Starts with an empty list so callers can add identifiers without a null check.
        /// </summary>
        public RefreshRenditionsOptions()
        {
            // An empty list is still written as an empty array, not omitted.
            Renditions = new List<string>();
        }
    }
}
