/*
 * Models a user entity. The username and user group configuration go through a UserHelper that
 * receives both the client and this entity. The profile and group-id lookups are also delegated to
 * that helper. The policy lookup skips the helper and calls the client's Policies service directly
 * with the entity Id. Each async member awaits with ConfigureAwait(false), so it does not resume
 * on the caller's context, and returns the awaited result unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Contracts.Users;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Users;
using Dortenex.M.Sdk.WebClient;

#pragma warning disable 1591

namespace Dortenex.M.Sdk.WebClient.Models.Users
{
    internal class User : Entity, IUser
    {
        readonly UserHelper _helper;

        public User(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
            _helper = new UserHelper(client, this);
        }

        // Properties

        public string Username
        {
            get { return _helper.Username; }
            set { _helper.Username = value; }
        }

        public IUserGroupConfiguration UserGroupConfiguration
        {
            // The getter asks the helper for the concrete UserGroupConfiguration type, while the
            // setter accepts any IUserGroupConfiguration.
            get { return _helper.GetUserGroupConfiguration<UserGroupConfiguration>(); }
            set { _helper.SetUserGroupConfiguration(value); }
        }

        public async Task<IList<long>> GetUserGroupIdsAsync()
        {
            return await _helper.GetUserGroupIdsAsync().ConfigureAwait(false);
        }

        public async Task<IUserProfile> GetUserProfileAsync(IEntityLoadConfiguration loadConfiguration = null)
        {
            return await _helper.GetUserProfileAsync(loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IUserPolicy> GetUserPolicyAsync()
        {
            // With no Id the method returns null and never reaches the policies service; otherwise
            // Id.Value is passed on.
            if (Id == null)
                return null;

            return await Client.Policies.GetUserPolicyAsync(Id.Value).ConfigureAwait(false);
        }
    }
}
