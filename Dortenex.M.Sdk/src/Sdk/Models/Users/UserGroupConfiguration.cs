/*
 * Serializable user group setup whose JSON names map to a combine method, a list of group ids and
 * nested child configurations of the same shape, forming a tree.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Sdk.Contracts.Users;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Users
{
    /// <summary>
    /// Children is read through ConcreteTypeConverter bound to this class.
    /// </summary>
    internal class UserGroupConfiguration : IUserGroupConfiguration
    {
        /// <inheritdoc />
        [JsonProperty(PropertyName = "combine_method")]
        public UserGroupCombineMethod CombineMethod { get; set; }

        /// <inheritdoc />
        [JsonProperty(PropertyName = "user_group_ids")]
        public IList<long> UserGroupIds { get; set; }

        /// <inheritdoc />
        [JsonProperty(PropertyName = "children")]
        [JsonConverter(typeof(ConcreteTypeConverter<UserGroupConfiguration>))]
        public IList<IUserGroupConfiguration> Children { get; set; }
    }
}
