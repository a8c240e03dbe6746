using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Policies;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Users
{
    /// <summary>
    /// Internal user group entity. Its policy is fetched asynchronously and is not a loaded member.
    /// </summary>
    internal interface IUserGroup : IEntity
    {
        /// <summary>
        /// Returns the associated user group policy for this user-group.
        /// </summary>
        Task<IUserGroupPolicy> GetUserGroupPolicyAsync();
    }
}
