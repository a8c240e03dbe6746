/*
 * Converts between web-API policy resources and SDK policy models in both directions. Reading,
 * each MapTo...Async method resolves the owning user or user group link and the creator and
 * modifier links to numeric ids through the client's LinkHelper. It then hands member security,
 * member group security and rules to static mappers that also receive the client. Writing,
 * MapToResourceAsync turns the owner id back into a link and picks which link to set from the
 * runtime type of the policy. The only state is the readonly client, so calls need no particular
 * order.
 */
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Policies;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class PolicyMapper : IPolicyMapper
    {
        /// <summary>
        /// Its LinkHelper converts between entity ids and links, and it is passed on to
        /// MemberSecurityMapper and RulesMapper.
        /// </summary>
        private readonly IExtendedMClient _client;

        public PolicyMapper(IExtendedMClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Returns null for a null resource. Otherwise each lookup is awaited before the next
        /// starts, so the link helper and the sub-mappers run one after another, never
        /// concurrently.
        /// </summary>
        public async Task<IUserGroupPolicy> MapToUserGroupPolicyAsync(PolicyResource policy)
        {
            if(policy == null)
            {
                return null;
            }

            // The group link and both audit links go through the same IdFromEntityAsync call. Each
            // result is kept as long?, and the model stores it unchanged, including null.
            long? userGroupId = await _client.LinkHelper.IdFromEntityAsync(policy.Usergroup).ConfigureAwait(false);
            long? createdBy = await _client.LinkHelper.IdFromEntityAsync(policy.CreatedBy).ConfigureAwait(false);
            long? modifiedBy = await _client.LinkHelper.IdFromEntityAsync(policy.ModifiedBy).ConfigureAwait(false);
            // Member security and member group security share one mapper; only the source
            // collection differs.
            var memberSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberSecurity).ConfigureAwait(false);
            var memberGroupSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberGroupSecurity).ConfigureAwait(false);
            var rules = await RulesMapper.MapAsync(_client, policy.Rules).ConfigureAwait(false);

            // Only the owner id distinguishes this model from the user variant below; the audit
            // fields are filled the same way in both.
            return new UserGroupPolicy
            {
                CreatedBy = createdBy,
                CreatedOn = policy.CreatedOn.ToNullableDate(),
                MemberSecurity = memberSecurity,
                MemberGroupSecurity = memberGroupSecurity,
                ModifiedBy = modifiedBy,
                ModifiedOn = policy.ModifiedOn.ToNullableDate(),
                Rules = rules,
                UserGroupId = userGroupId
            };
        }

        /// <summary>
        /// Same steps as MapToUserGroupPolicyAsync, but this method reads policy.User and sets
        /// UserId instead of a group id.
        /// </summary>
        public async Task<IUserPolicy> MapToUserPolicyAsync(PolicyResource policy)
        {
            if(policy == null)
            {
                return null;
            }

            long? userId = await _client.LinkHelper.IdFromEntityAsync(policy.User).ConfigureAwait(false);
            long? createdBy = await _client.LinkHelper.IdFromEntityAsync(policy.CreatedBy).ConfigureAwait(false);
            long? modifiedBy = await _client.LinkHelper.IdFromEntityAsync(policy.ModifiedBy).ConfigureAwait(false);
            var memberSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberSecurity).ConfigureAwait(false);
            var memberGroupSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberGroupSecurity).ConfigureAwait(false);
            var rules = await RulesMapper.MapAsync(_client, policy.Rules).ConfigureAwait(false);

            return new UserPolicy
            {
                CreatedBy = createdBy,
                CreatedOn = policy.CreatedOn.ToNullableDate(),
                MemberSecurity = memberSecurity,
                MemberGroupSecurity = memberGroupSecurity,
                ModifiedBy = modifiedBy,
                ModifiedOn = policy.ModifiedOn.ToNullableDate(),
                Rules = rules,
                UserId = userId
            };
        }

        /// <summary>
        /// Only the rules, the owner link and the two security lists are written to the resource.
        /// CreatedBy, CreatedOn, ModifiedBy and ModifiedOn are not copied.
        /// </summary>
        public async Task<PolicyResource> MapToResourceAsync(IPolicy policy)
        {
            if (policy == null) return null;

            // ToList materializes the mapped rules so the resource holds a concrete list.
            var rules = await RulesMapper.MapAsync(_client, policy.Rules).ConfigureAwait(false);
            var resource = new PolicyResource
            {
                Rules = rules.ToList()
            };

            // IUserPolicy is tested first, so an object implementing both interfaces is mapped as
            // a user policy and gets only a User link.
            if (policy is IUserPolicy userPolicy)
            {
                // A null UserId leaves resource.User unset instead of failing.
                if (userPolicy.UserId != null)
                {
                    var user = await _client.LinkHelper.EntityToLinkAsync(userPolicy.UserId.Value).ConfigureAwait(false);
                    resource.User = user;
                }
            }
            else if(policy is IUserGroupPolicy userGroupPolicy)
            {
                // Likewise, a null UserGroupId leaves resource.Usergroup unset.
                if (userGroupPolicy.UserGroupId != null)
                {
                    var userGroup = await _client.LinkHelper.EntityToLinkAsync(userGroupPolicy.UserGroupId.Value).ConfigureAwait(false);
                    resource.Usergroup = userGroup;
                }
            }
            else
            {
                // Any IPolicy that is neither a user nor a user group policy is rejected, with the
                // runtime type name in the message.
                throw new InternalException($"Policy type with name '{policy.GetType().Name}' is not supported.");
            }

            // Security lists are mapped after the type check, so an unsupported policy type fails
            // before either security mapping runs.
            var memberSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberSecurity).ConfigureAwait(false);
            resource.MemberSecurity = memberSecurity.ToList();

            var memberGroupSecurity = await MemberSecurityMapper.MapAsync(_client, policy.MemberGroupSecurity).ConfigureAwait(false);
            resource.MemberGroupSecurity = memberGroupSecurity.ToList();

            return resource;
        }
    }
}
