using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Resource containing information on number of users in the system.
    /// </summary>
    public class UsersStatusResource: Resource
    {
        /// <summary>
        /// Gets or sets the total number of users in the system.
        /// </summary>
        [JsonProperty("total_user_count")]
        public long TotalUserCount { get; set; }

        /// <summary>
        /// Gets or sets the number of active users in the system.
        /// </summary>
        [JsonProperty("active_user_count")]
        public long ActiveUserCount { get; set; }
    }
}
