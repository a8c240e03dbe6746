/*
 * Translates member conditions in both directions between API resource form and SDK model form.
 * Going from resource to model, linked values are resolved to numeric ids through the link helper.
 * Going from model to resource, ids are turned back into links; for no-ancestor conditions this
 * first looks up the definition name through the cached definition lookup. The list overloads map
 * items one at a time and await each, which keeps input order. The single-item methods return null
 * for null input, throw InternalException for unsupported kinds, and copy the member name after
 * the type-specific value is set.
 */
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Base.MemberConditions;
using Dortenex.M.Sdk.Resources.Base;
using MemberCondition = Dortenex.M.Sdk.Resources.Base.MemberCondition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ConditionModels = Dortenex.M.Sdk.Models.Base.MemberConditions;
using ConditionResources = Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class MemberConditionMapper
    {
        /// <summary>
        /// Returns an empty array for a null sequence. A null element is not skipped: it maps to a
        /// null entry at the same position in the result.
        /// </summary>
        public static async Task<IList<IMemberCondition>> MapMemberConditionsAsync(IWebMClient client, IEnumerable<MemberCondition> memberConditions)
        {
            if (memberConditions == null)
            {
                return Array.Empty<IMemberCondition>();
            }

            List<IMemberCondition> temp = new List<IMemberCondition>(memberConditions.Count());

            foreach (MemberCondition resource in memberConditions)
            {
                IMemberCondition mergedCondition = await MapMemberConditionAsync(client, resource).ConfigureAwait(false);
                temp.Add(mergedCondition);
            }

            return temp;
        }

        public static async Task<IMemberCondition> MapMemberConditionAsync(IWebMClient client, MemberCondition resource)
        {
            if (resource == null)
            {
                return null;
            }

            MemberConditionBase condition;

            switch (resource)
            {
                case ConditionResources.NoAncestorMemberCondition noAncestorResource:
                    {
                        // IdFromEntityAsync returns a nullable id, and reading Value throws
                        // InvalidOperationException when it is null. The definition link must
                        // therefore resolve to an id.
                        long? definitionId = await client.LinkHelper.IdFromEntityAsync(noAncestorResource.Definition).ConfigureAwait(false);
                        condition = new ConditionModels.NoAncestorMemberCondition { DefinitionId = definitionId.Value };
                        break;
                    }

                case ConditionResources.RelationMemberCondition relationResource:
                    {
                        // The same holds here: a relation value whose link yields no id makes
                        // Value throw rather than produce a condition.
                        long? value = await client.LinkHelper.IdFromEntityAsync(relationResource.Value).ConfigureAwait(false);
                        condition = new ConditionModels.RelationMemberCondition { EntityId = value.Value };
                        break;
                    }

                case ConditionResources.StringMemberCondition stringResource:
                    {
                        condition = new ConditionModels.StringMemberCondition { Value = stringResource.Value };
                        break;
                    }

                case ConditionResources.BoolMemberCondition boolResource:
                    {
                        condition = new ConditionModels.BoolMemberCondition { Value = boolResource.Value };
                        break;
                    }

                default:
                    {
                        throw new InternalException($"MemberCondition '{resource.GetType().Name}' is not supported.");
                    }
            }

            // Every branch above either assigns condition or throws, so the member name is set on
            // every condition that is returned.
            condition.MemberName = resource.Member;

            return condition;
        }

        /// <summary>
        /// This overload is chosen by the element type, model conditions here versus resources
        /// above. A null input gives an empty List rather than an array, because the return type is
        /// List.
        /// </summary>
        internal static async Task<List<MemberCondition>> MapMemberConditionsAsync(IWebMClient client, IEnumerable<IMemberCondition> conditions)
        {
            if (conditions == null)
            {
                return new List<MemberCondition>(0);
            }

            // As in the other direction, items are awaited in sequence, so the lookups for the
            // conditions run one after another.
            List<MemberCondition> resources = new List<MemberCondition>(conditions.Count());
            foreach (IMemberCondition condition in conditions)
            {
                MemberCondition resource = await MapMemberConditionAsync(client, condition).ConfigureAwait(false);
                resources.Add(resource);
            }

            return resources;
        }

        internal static async Task<MemberCondition> MapMemberConditionAsync(IWebMClient client, IMemberCondition condition)
        {
            if (condition == null)
            {
                return null;
            }

            MemberCondition resource;
            switch (condition)
            {
                case ConditionModels.NoAncestorMemberCondition noAncestorCondition:
                    {
                        // Two lookups are needed here: the stored definition id is first turned
                        // into a definition name, and only that name is then turned into a link.
                        string definitionName = await client.EntityDefinitions.GetNameCachedAsync(noAncestorCondition.DefinitionId).ConfigureAwait(false);

                        Link definitionLink = await client.LinkHelper.DefinitionToLinkAsync(definitionName).ConfigureAwait(false);
                        resource = new ConditionResources.NoAncestorMemberCondition { Definition = definitionLink };
                        break;
                    }

                case ConditionModels.RelationMemberCondition relationCondition:
                    {
                        // The entity id is converted straight to a link, which reverses the
                        // IdFromEntityAsync step in the resource-to-model direction.
                        Link entityLink = await client.LinkHelper.EntityToLinkAsync(relationCondition.EntityId).ConfigureAwait(false);
                        resource = new ConditionResources.RelationMemberCondition { Value = entityLink };
                        break;
                    }

                case ConditionModels.StringMemberCondition stringCondition:
                    {
                        resource = new ConditionResources.StringMemberCondition { Value = stringCondition.Value };
                        break;
                    }

                case ConditionModels.BoolMemberCondition boolCondition:
                    {
                        resource = new ConditionResources.BoolMemberCondition { Value = boolCondition.Value };
                        break;
                    }

                default:
                    {
                        throw new InternalException($"MemberCondition '{condition.GetType().Name}' is not supported.");
                    }
            }

            // This mirrors the member-name copy in the other direction, so a round trip keeps the
            // member name.
            resource.Member = condition.MemberName;

            return resource;
        }
    }
}
