/*
 * Converts any policy into a PolicyResource, and a PolicyResource back into a user-group policy or
 * a user policy, as the caller chooses.
 */
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IPolicyMapper
    {
        Task<PolicyResource> MapToResourceAsync(IPolicy policy);

        Task<IUserGroupPolicy> MapToUserGroupPolicyAsync(PolicyResource policy);

        Task<IUserPolicy> MapToUserPolicyAsync(PolicyResource policy);
    }
}
