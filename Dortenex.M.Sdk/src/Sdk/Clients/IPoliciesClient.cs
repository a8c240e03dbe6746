using Dortenex.M.Sdk.Contracts.Policies;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with policies.
    /// </summary>
    public interface IPoliciesClient
    {
        /// <summary>
        /// Gets the <see cref="IUserPolicy"/> for a specific user.
        /// </summary>
        /// <param name="userId">The unique numerical identifier of the user to retrieve the policy of.</param>
        /// <returns>The policy related to the specific user.</returns>
        Task<IUserPolicy> GetUserPolicyAsync(long userId);

        /// <summary>
        /// Gets the <see cref="IUserGroupPolicy"/> for a specific user group.
        /// </summary>
        /// <param name="userGroupId">The unique numerical identifier of the user group to retrieve the policy of.</param>
        /// <returns>The policy related to the specific user.</returns>
        Task<IUserGroupPolicy> GetUserGroupPolicyAsync(long userGroupId);

        /// <summary>
        /// Re-saves an existing <see cref="IPolicy"/> to the M which will issue a recalculation of the old policy.
        /// </summary>
        /// <param name="policy">The policy to update.</param>
        /// <returns>A task that can be awaited.</returns>
        Task UpdateAsync(IPolicy policy);
    }
}
