using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Class defining the response resource for system values.
    /// </summary>
    /// <remarks>
    /// OBSOLETE; used <see cref="GraphResource"/> or <see cref="StorageResource"/> instead
    /// </remarks>
    [Obsolete("Use GraphResource, StorageResource or SearchResource instead")]
    public class SystemResource : Resource
    {
        /// <summary>
        /// Gets or sets the data service status.
        /// </summary>
        [JsonProperty("redis")]
        public JObject DataStorageStatistics { get; set; }

        /// <summary>
        /// Gets or sets the search service status.
        /// </summary>
        [JsonProperty("elasticsearch")]
        public JObject SearchStatistics { get; set; }
    }
}
