/*
 * Converts member policies between the resource MemberPolicy and IMemberPolicy through four
 * MapAsync overloads, which the compiler picks by argument type. Read and write flags and the
 * target are copied as they are. The definition is the only field that needs an awaited LinkHelper
 * call: from link to name when reading, and from name to link when writing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class MemberSecurityMapper
    {
        /// <summary>
        /// A null input gives an empty array. Each element is awaited in turn, the overload taking
        /// a single MemberPolicy is chosen, and null elements give null entries.
        /// </summary>
        internal static async Task<IList<IMemberPolicy>> MapAsync(IExtendedMClient client, IEnumerable<MemberPolicy> policies)
        {
            if (policies == null)
            {
                return new IMemberPolicy[0];
            }

            var result = new List<IMemberPolicy>(policies.Count());

            foreach (var policy in policies)
            {
                var mapped = await MapAsync(client, policy).ConfigureAwait(false);
                result.Add(mapped);
            }

            return result;
        }

        internal static async Task<IMemberPolicy> MapAsync(IExtendedMClient client, MemberPolicy policy)
        {
            if (policy == null)
            {
                return null;
            }

            // The policy's definition link is resolved to a definition name for the model.
            var definitionName = await client.LinkHelper.NameFromDefinitionAsync(policy.Definition).ConfigureAwait(false);

            return new Sdk.Models.Policies.MemberPolicy
            {
                CanRead = policy.CanRead,
                CanWrite = policy.CanWrite,
                DefinitionName = definitionName,
                Target = policy.Target
            };
        }

        /// <summary>
        /// This mirrors the list method above for SDK policies. A null input gives an empty
        /// MemberPolicy array.
        /// </summary>
        internal static async Task<IList<MemberPolicy>> MapAsync(IExtendedMClient client, IEnumerable<IMemberPolicy> sdkPolicies)
        {
            if (sdkPolicies == null)
            {
                return new MemberPolicy[0];
            }

            var result = new List<MemberPolicy>(sdkPolicies.Count());

            foreach (var policy in sdkPolicies)
            {
                var mapped = await MapAsync(client, policy).ConfigureAwait(false);
                result.Add(mapped);
            }

            return result;
        }

        internal static async Task<MemberPolicy> MapAsync(IExtendedMClient client, IMemberPolicy sdkPolicy)
        {
            if (sdkPolicy == null)
            {
                return null;
            }

            // The model's definition name is turned back into a link for the resource.
            var defenitionLink = await client.LinkHelper.DefinitionToLinkAsync(sdkPolicy.DefinitionName).ConfigureAwait(false);

            return new MemberPolicy
            {
                CanRead = sdkPolicy.CanRead,
                CanWrite = sdkPolicy.CanWrite,
                Definition = defenitionLink,
                Target = sdkPolicy.Target
            };
        }
    }
}
