using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Policies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Users
{
    /// <summary>
    /// Internal user entity. Group membership, profile and policy come through async calls rather
    /// than as loaded members. UserGroupConfiguration is settable here.
    /// </summary>
    internal interface IUser : IEntity
    {
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        ///  Gets or sets the <see cref="IUserGroupConfiguration"/> for this user.
        /// </summary>
        IUserGroupConfiguration UserGroupConfiguration { get; set; }

        /// <summary>
        /// Retrieves user profile for this user.
        /// </summary>
        Task<IUserProfile> GetUserProfileAsync(IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Returns list of user group ids this user is part of.
        /// </summary>
        Task<IList<long>> GetUserGroupIdsAsync();

        /// <summary>
        /// Returns the associated user policy for this user.
        /// </summary>
        Task<IUserPolicy> GetUserPolicyAsync();
    }
}
