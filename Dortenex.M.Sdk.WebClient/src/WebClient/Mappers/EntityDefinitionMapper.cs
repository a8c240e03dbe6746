/*
 * Converts entity definitions between the API EntityDefinitionResource and the SDK
 * IEntityDefinition. Resource-to-model mapping resolves the creator and modifier links to ids
 * through LinkHelper, maps member groups through MemberGroupMapper and labels through
 * MappingUtilities, and copies the flags. It then appends the labels and groups into the
 * definition's own collections. Model-to-resource mapping maps member groups and labels and
 * converts the id with NullableToId, leaving the audit fields unset. Both collection overloads
 * await items one at a time, keep input order, and return an empty array for null input.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class EntityDefinitionMapper : IEntityDefinitionMapper
    {
        private readonly IExtendedMClient _client;

        internal EntityDefinitionMapper(IExtendedMClient client)
        {
            client.NotNull(nameof(client));

            _client = client;
        }

        public async Task<IList<IEntityDefinition>> MapEntityDefinitionsAsync(EntityDefinitionCollectionResource collection)
        {
            if (collection == null)
                return Array.Empty<IEntityDefinition>();

            var items = new List<IEntityDefinition>();
            // collection.Items is enumerated directly, and any null item maps to a null entry in
            // the result.
            foreach (var item in collection.Items)
            {
                var mapped = await MapEntityDefinitionAsync(item).ConfigureAwait(false);
                items.Add(mapped);
            }

            return items;
        }

        /// <summary>
        /// This overload takes a bare sequence instead of a collection resource, with the same
        /// per-item handling.
        /// </summary>
        public async Task<IList<IEntityDefinition>> MapEntityDefinitionsAsync(IEnumerable<EntityDefinitionResource> collection)
        {
            if (collection == null)
                return Array.Empty<IEntityDefinition>();

            var items = new List<IEntityDefinition>();
            foreach (var item in collection)
            {
                var mapped = await MapEntityDefinitionAsync(item).ConfigureAwait(false);
                items.Add(mapped);
            }

            return items;
        }

        public async Task<IEntityDefinition> MapEntityDefinitionAsync(EntityDefinitionResource resource)
        {
            if (resource == null)
                return null;

            // The three lookups run in sequence: creator, then member groups, then modifier.
            var createdBy = await _client.LinkHelper.IdFromEntityAsync(resource.CreatedBy).ConfigureAwait(false);
            var memberGroups = await MemberGroupMapper.MapMemberGroupsAsync(_client, resource.MemberGroups).ConfigureAwait(false);
            var modifiedBy = await _client.LinkHelper.IdFromEntityAsync(resource.ModifiedBy).ConfigureAwait(false);
            var labels = MappingUtilities.MapLabels(resource.Labels);
            // The name is fully qualified so that it selects the SDK model class.
            var definition = new Dortenex.M.Sdk.Models.Base.EntityDefinition
            {
                CreatedBy = createdBy,
                CreatedOn = resource.CreatedOn,
                DisplayTemplate = resource.DisplayTemplate,
                Id = resource.Id,
                IsManualSortingAllowed = resource.IsManualSortingAllowed,
                IsPathEnabledDefinition = resource.IsPathEnabledDefinition,
                IsSystemOwned = resource.IsSystemOwned,
                IsTaxonomyItemDefinition = resource.IsTaxonomyItemDefinition,
                ModifiedBy = modifiedBy,
                ModifiedOn = resource.ModifiedOn,
                Name = resource.Name
            };

            // Labels and member groups are appended with Add rather than assigned, so this code
            // relies on the new definition exposing non-null Labels and MemberGroups collections.
            foreach (var label in labels)
            {
                definition.Labels.Add(label);
            }

            foreach (var memberGroup in memberGroups)
            {
                definition.MemberGroups.Add(memberGroup);
            }

            return definition;
        }

        public async Task<EntityDefinitionResource> MapEntityDefinitionAsync(IEntityDefinition definition)
        {
            if (definition == null)
                return null;

            // Member groups are mapped through the same MemberGroupMapper, in the
            // model-to-resource direction.
            var memberGroups = await MemberGroupMapper.MapMemberGroupsAsync(_client, definition.MemberGroups).ConfigureAwait(false);

            // NullableToId converts the SDK's nullable id into the resource id form. CreatedBy,
            // CreatedOn, ModifiedBy and ModifiedOn are not set in this direction.
            var resource = new EntityDefinitionResource
            {
                DisplayTemplate = definition.DisplayTemplate,
                Id = definition.Id.NullableToId(),
                IsManualSortingAllowed = definition.IsManualSortingAllowed,
                IsPathEnabledDefinition = definition.IsPathEnabledDefinition,
                IsSystemOwned = definition.IsSystemOwned,
                IsTaxonomyItemDefinition = definition.IsTaxonomyItemDefinition,
                Labels = definition.Labels.MapLabels(),
                MemberGroups = memberGroups,
                Name = definition.Name
            };

            return resource;
        }
    }
}
