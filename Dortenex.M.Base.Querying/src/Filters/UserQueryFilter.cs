using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Base class for filters that filters on user.
    /// </summary>
    public abstract class UserQueryFilter : QueryFilter
    {
        /// <summary>
        /// Gets or sets the comparison operator.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets a single user id.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets an array of user ids.
        /// </summary>
        [JsonProperty("ids")]
        public IEnumerable<long> Ids { get; set; }

        /// <summary>
        /// Gets or sets a single username.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets an array of user names.
        /// </summary>
        [JsonProperty("usernames")]
        public IEnumerable<string> Usernames { get; set; }
    }
}
