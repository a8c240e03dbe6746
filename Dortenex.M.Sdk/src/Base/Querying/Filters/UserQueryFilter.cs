using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a base class that filters entities based on their user information.
    /// </summary>
    public abstract class UserQueryFilter : QueryFilter
    {
        /// <summary>
        /// Gets or sets the comparison operator to use.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the (single) user identifier.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets a collection of user identifiers.
        /// </summary>
        [JsonProperty("ids")]
        public IEnumerable<long> Ids { get; set; }

        /// <summary>
        /// Gets or sets the (single) user name.
        /// </summary>
        [JsonProperty("username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets a collection of user names.
        /// </summary>
        [JsonProperty("usernames")]
        public IEnumerable<string> Usernames { get; set; }
    }
}
