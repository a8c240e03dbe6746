using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Users
{
    /// <summary>
    /// Configuration of user groups.
    /// </summary>
    internal interface IUserGroupConfiguration
    {
        /// <summary>
        /// Sets the method for combining group configuration.
        /// </summary>
        UserGroupCombineMethod CombineMethod { get; set; }

        /// <summary>
        /// Sets the ids of user groups this group inherits permissions from.
        /// </summary>
        IList<long> UserGroupIds { get; }

        /// <summary>
        /// Sets the collection that encapsulates group configuration.
        /// </summary>
        IList<IUserGroupConfiguration> Children { get; }
    }
}
