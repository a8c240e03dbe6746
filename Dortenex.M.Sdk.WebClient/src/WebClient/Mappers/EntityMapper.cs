/*
 * Converts entities between the API EntityResource and the SDK IEntity. Reading an entity needs
 * the MinimalSchema of its definition: properties are mapped against the schema and the resource's
 * cultures, relations through RelationMapper, and renditions from extension data through
 * RenditionMapper. TypedEntityFactory then builds the entity, the base audit and lock fields are
 * copied, and change tracking starts. Writing takes either all properties and relations or only
 * the dirty ones, and CreateEntityResourceAsync wraps them with the definition link and base
 * flags. The relation and rendition mappers are created once per EntityMapper and share its
 * client.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Resources.Base;
using EntityResource = Dortenex.M.Sdk.Resources.Base.EntityResource;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class EntityMapper : IEntityMapper
    {
        private readonly IExtendedMClient _client;

        private readonly RelationMapper _relationMapper;
        private readonly RenditionMapper _renditionMapper;

        public EntityMapper(IExtendedMClient client)
        {
            _client = client;

            // Both helper mappers receive the same client, so their link lookups go through the
            // same LinkHelper.
            _relationMapper = new RelationMapper(client);
            _renditionMapper = new RenditionMapper(_client);
        }

        public async Task<IList<IEntity>> MapEntitiesAsync(IEnumerable<EntityResource> collection, IDictionary<string, MinimalSchema> schemas)
        {
            collection.NotNull(nameof(collection));
            schemas.NotNull(nameof(schemas));
            var items = new List<IEntity>();
            // Null resources are skipped here, whereas MapEntityAsync rejects a null resource
            // through NotNull.
            foreach (var resource in collection.Where(resource => resource != null))
            {
                // Schemas are keyed by definition name, resolved per resource from its definition
                // link. A missing schema throws at that resource, and the entities mapped before
                // it are not returned.
                var definitionName = await _client.LinkHelper.NameFromDefinitionAsync(resource.EntityDefinition).ConfigureAwait(false);
                if (!schemas.ContainsKey(definitionName))
                {
                    throw new InternalException($"Cannot map entity, missing minimal schema for definition '{definitionName}'.");
                }

                var schema = schemas[definitionName];
                var mapped = await MapEntityAsync(resource, schema).ConfigureAwait(false);
                items.Add(mapped);
            }

            return items;
        }

        public async Task<IEntity> MapEntityAsync(EntityResource resource, MinimalSchema schema)
        {
            resource.NotNull(nameof(resource));
            schema.NotNull(nameof(schema));
            // The HashSet drops duplicate cultures, and this same set is passed to both
            // PropertyMapper and the construction args.
            var cultures = new HashSet<CultureInfo>(resource.Cultures);
            var properties = PropertyMapper.MapProperties(resource, schema, cultures);
            var relations = await _relationMapper.MapRelationsAsync(resource, schema).ConfigureAwait(false);
            // Renditions are read from the full ExtensionData, before the minimal_schema_list key
            // is filtered out below.
            var renditions = _renditionMapper.MapRenditions(resource.Id, resource.ExtensionData);
            var constructionArgs = new EntityConstructionArgs(schema.DefinitionName)
            {
                Id = resource.Id.ToNullableId(),
                Identifier = resource.Identifier,
                Cultures = cultures,
                Properties = properties,
                Relations = relations,
                Renditions = renditions
            };

            // The cast requires the factory to return a Models.Entity; any other type throws
            // InvalidCastException.
            var sdkEntity = (Models.Entity)_client.TypedEntityFactory.CreateEntity(constructionArgs);
            // The base fields are assigned before StartTracking is called, so tracking begins from
            // the fully populated entity.
            await MapBasePropertiesToSdkEntityAsync(resource, sdkEntity).ConfigureAwait(false);
            sdkEntity.StartTracking();
            if (resource.ExtensionData != null && resource.ExtensionData.Count > 0)
            {
                // Extension data is kept only when it holds something besides minimal_schema_list.
                // For example, {minimal_schema_list} alone leaves ExtensionData unassigned,
                // {minimal_schema_list, foo} becomes {foo}, and {foo} stays {foo}.
                if (resource.ExtensionData.Count != 1 || !resource.ExtensionData.ContainsKey("minimal_schema_list"))
                {
                    var extensionData = resource.ExtensionData
                        .Where(pair => pair.Key != "minimal_schema_list")
                        .ToDictionary(pair => pair.Key, pair => pair.Value);
                    sdkEntity.ExtensionData = extensionData;
                }
            }

            return sdkEntity;
        }

        public async Task<EntityResource> ToResourceAsync(IEntity entity)
        {
            entity.NotNull(nameof(entity));
            // All properties and relations are mapped, unlike MapDirtiesToResourceAsync below.
            var properties = PropertyMapper.MapProperties(entity);
            var relations = await _relationMapper.MapRelationsAsync(entity).ConfigureAwait(false);
            var resource = await CreateEntityResourceAsync(entity, properties, relations).ConfigureAwait(false);
            return resource;
        }

        public async Task<EntityResource> MapDirtiesToResourceAsync(IEntity entity)
        {
            entity.NotNull(nameof(entity));
            // Only the properties and relations reported as dirty are mapped, so the resource
            // carries just the changes.
            var properties = PropertyMapper.MapDirtyProperties(entity);
            var relations = await _relationMapper.MapDirtyRelationsAsync(entity).ConfigureAwait(false);
            var resource = await CreateEntityResourceAsync(entity, properties, relations).ConfigureAwait(false);
            return resource;
        }

        private async Task<EntityResource> CreateEntityResourceAsync(IEntity entity, IDictionary<string, JToken> properties, IDictionary<string, object> relations)
        {
            var definitionLink = await _client.LinkHelper.DefinitionToLinkAsync(entity.DefinitionName).ConfigureAwait(false);
            // GetValueOrDefault turns a missing id into 0. The casts require the property and
            // relation mappers to return concrete Dictionary instances, or an InvalidCastException
            // is thrown.
            var resource = new EntityResource
            {
                EntityDefinition = definitionLink,
                Id = entity.Id.GetValueOrDefault(),
                Identifier = entity.Identifier,
                IsRootTaxonomyItem = entity.IsRootTaxonomyItem,
                IsPathRoot = entity.IsPathRoot,
                InheritsSecurity = entity.InheritsSecurity,
                IsSystemOwned = entity.IsSystemOwned,
                Properties = (Dictionary<string, JToken>)properties,
                Relations = (Dictionary<string, object>)relations
            };

            return resource;
        }

        /// <summary>
        /// The three user lookups are awaited in sequence. The two nullable flags overwrite the
        /// entity's values only when the resource supplies them; otherwise the entity keeps its
        /// current values.
        /// </summary>
        internal async Task MapBasePropertiesToSdkEntityAsync(EntityResource resource, EntityBase sdkEntity)
        {
            var createdBy = await _client.LinkHelper.IdFromEntityAsync(resource.CreatedBy).ConfigureAwait(false);
            var lockedBy = await _client.LinkHelper.IdFromEntityAsync(resource.LockedBy).ConfigureAwait(false);
            var modifiedBy = await _client.LinkHelper.IdFromEntityAsync(resource.ModifiedBy).ConfigureAwait(false);
            sdkEntity.InheritsSecurity = resource.InheritsSecurity;
            sdkEntity.IsSystemOwned = resource.IsSystemOwned;
            sdkEntity.LockedOn = resource.LockedOn;
            sdkEntity.LockedBy = lockedBy;
            // ToNullableDate converts the resource dates into the nullable form the SDK entity
            // stores.
            sdkEntity.CreatedOn = resource.CreatedOn.ToNullableDate();
            sdkEntity.CreatedBy = createdBy;
            sdkEntity.ModifiedOn = resource.ModifiedOn.ToNullableDate();
            sdkEntity.ModifiedBy = modifiedBy;
            sdkEntity.Version = resource.Version;
            if (resource.IsPathRoot.HasValue)
                sdkEntity.IsPathRoot = resource.IsPathRoot.Value;

            if (resource.IsRootTaxonomyItem.HasValue)
                sdkEntity.IsRootTaxonomyItem = resource.IsRootTaxonomyItem.Value;
        }
    }
}
