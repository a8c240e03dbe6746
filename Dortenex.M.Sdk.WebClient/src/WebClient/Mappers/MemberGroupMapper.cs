/*
 * Converts member groups in both directions between the resource MemberGroup and IMemberGroup.
 * Conditions go to MemberConditionMapper, member definitions to MemberDefinitionMapper and labels
 * to MappingUtilities, so a group is mapped together with everything it contains. Each list method
 * awaits the single-group method for each element in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;

using LocalMemberGroup = Dortenex.M.Sdk.Resources.Base.MemberGroup;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class MemberGroupMapper
    {
        /// <summary>
        /// A null input gives an empty array. Null elements come through as null entries.
        /// </summary>
        public static async Task<IList<IMemberGroup>> MapMemberGroupsAsync(IWebMClient client, IEnumerable<LocalMemberGroup> groups)
        {
            if (groups == null)
            {
                return new IMemberGroup[0];
            }

            var result = new List<IMemberGroup>(groups.Count());
            foreach (var group in groups)
            {
                var mapped = await MapMemberGroupAsync(client, group).ConfigureAwait(false);

                result.Add(mapped);
            }

            return result;
        }

        /// <summary>
        /// Conditions and member definitions are mapped before the model group is created. The
        /// model's Conditions, Labels and MemberDefinitions collections are filled by Add rather
        /// than assigned, which relies on the model creating them. A null IsSecured becomes the
        /// type default.
        /// </summary>
        public static async Task<IMemberGroup> MapMemberGroupAsync(IWebMClient client, LocalMemberGroup group)
        {
            if (group == null)
            {
                return null;
            }

            var conditions = await MemberConditionMapper.MapMemberConditionsAsync(client, group.Conditions).ConfigureAwait(false);

            var memberDefinitions = await MemberDefinitionMapper.MapMemberDefinitionsAsync(client, group.MemberDefinitions).ConfigureAwait(false);

            var result = new Sdk.Models.Base.MemberGroup
            {
                IsSecured = group.IsSecured ?? default,
                IsSystemOwned = group.IsSystemOwned,
                Name = group.Name,
                ContentGroup = group.ContentGroup
            };

            foreach (var condition in conditions)
            {
                result.Conditions.Add(condition);
            }

            foreach (var label in MappingUtilities.MapLabels(group.Labels))
            {
                result.Labels.Add(label);
            }

            foreach (var memberDefinition in memberDefinitions)
            {
                result.MemberDefinitions.Add(memberDefinition);
            }

            return result;
        }

        /// <summary>
        /// This is the reverse list mapping. A null input gives an empty List instead of an array.
        /// </summary>
        public static async Task<List<LocalMemberGroup>> MapMemberGroupsAsync(IWebMClient client, IEnumerable<IMemberGroup> memberGroups)
        {
            if (memberGroups == null)
            {
                return new List<LocalMemberGroup>(0);
            }

            var groups = new List<LocalMemberGroup>(memberGroups.Count());
            foreach (var memberGroup in memberGroups)
            {
                var mapped = await MapMemberGroupAsync(client, memberGroup).ConfigureAwait(false);
                groups.Add(mapped);
            }

            return groups;
        }

        /// <summary>
        /// The mapped collections are assigned directly to the resource group. IsConditional is
        /// copied only in this direction, and IsSecured is passed through without defaulting.
        /// </summary>
        public static async Task<LocalMemberGroup> MapMemberGroupAsync(IWebMClient client, IMemberGroup memberGroup)
        {
            if (memberGroup == null)
            {
                return null;
            }

            var conditions = await MemberConditionMapper.MapMemberConditionsAsync(client, memberGroup.Conditions).ConfigureAwait(false);
            var memberDefinitions = await MemberDefinitionMapper.MapMemberDefinitionsAsync(client, memberGroup.MemberDefinitions).ConfigureAwait(false);

            return new LocalMemberGroup
            {
                Conditions = conditions,
                IsConditional = memberGroup.IsConditional,
                IsSecured = memberGroup.IsSecured,
                IsSystemOwned = memberGroup.IsSystemOwned,
                Labels = MappingUtilities.MapLabels(memberGroup.Labels),
                MemberDefinitions = memberDefinitions,
                Name = memberGroup.Name,
                ContentGroup = memberGroup.ContentGroup
            };
        }
    }
}
