/*
 * Models a user group entity whose only added behaviour is fetching its group policy from the
 * client's Policies service by its Id.
 */
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Contracts.Users;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.WebClient;

#pragma warning disable 1591

namespace Dortenex.M.Sdk.WebClient.Models.Users
{
    internal class UserGroup : Entity, IUserGroup
    {
        public UserGroup(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
        }

        public async Task<IUserGroupPolicy> GetUserGroupPolicyAsync()
        {
            // Returning null here when Id is null keeps Id.Value below from throwing.
            if (Id == null)
                return null;

            return await Client.Policies.GetUserGroupPolicyAsync(Id.Value).ConfigureAwait(false);
        }
    }
}
