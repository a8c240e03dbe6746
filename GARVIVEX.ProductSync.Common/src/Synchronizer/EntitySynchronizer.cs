using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using GARVIVEX.ProductSync.Common.Results;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    /// <summary>
    /// Override for the EntitySynchronizerBase
    /// </summary>
    public class EntitySynchronizer : EntitySynchronizerBase, IEntitySynchronizer
    {
        private readonly IConfigurationReader configurationReader;
        private readonly ILogger<EntitySynchronizer> logger;
        private readonly IContentHubRepository repository;

        /// <summary>
        /// Constructor to pass in the injected dependencies
        /// </summary>
        /// <param name="repository">The repository used for managing Content Hub entities</param>
        /// <param name="logger">The logger used for logging</param>
        /// <param name="configurationReader">The configuration reader being used for application configuration</param>
        public EntitySynchronizer(IContentHubRepository repository, ILogger<EntitySynchronizer> logger, IConfigurationReader configurationReader) : base(repository, logger, configurationReader)
        {
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.configurationReader = configurationReader;
        }

        /// <summary>
        /// Override for the SyncEntityAsync
        /// </summary>
        /// <param name="productEntity">The child entity to be created and/or saved</param>
        /// <returns>New or updated Content Hub entities</returns>
        public async Task<SyncResult> SyncEntityAsync(IMappedEntity productEntity)
        {
            // DefinitionName is shared state read by the later steps and by GetEntitiesToSync, so
            // it must be set before validation and sync; concurrent calls on one instance would
            // overwrite each other's value.
            DefinitionName = productEntity.TargetType;
            await ValidateEntityDefinitionExists(DefinitionName);
            await VerifyTargetSyncProperty(productEntity);
            return await SyncEntitiesAsync(productEntity);
        }

        /// <summary>
        /// Deletes an existing entity
        /// </summary>
        /// <param name="mappedEntity">The entity to be deleted</param>
        /// <returns>Deleted Content Hub entities</returns>
        public async Task<SyncResult> DeleteEntityAsync(IMappedEntity mappedEntity)
        {
            // Both the identifier name and its value are required; a missing one throws before any
            // repository call.
            var targetIdentifier = mappedEntity.TargetIdentifier ?? throw new ArgumentNullException(nameof(mappedEntity.TargetIdentifier));
            var targetIdentifierValue = mappedEntity.TargetIdentifierValue ?? throw new ArgumentNullException(nameof(mappedEntity.TargetIdentifierValue));
            var result = new SyncResult();

            // Check for existence of entity
            var entities = await repository.GetEntitiesAsync(targetIdentifier, targetIdentifierValue);

            // Bail if the entity is not found
            if (entities is null || entities.Count == 0)
            {
                logger.LogInformation($"Entity '{mappedEntity.TargetType}' with '{targetIdentifier}'='{targetIdentifierValue}' does not exist");
                return result;
            }

            // Finally delete if exists
            var entity = entities[0];
            if (!entity.Id.HasValue) return result;
            await repository.DeleteEntityAsync(entity.Id.Value);
            result.TrackDelete(entity.Id.Value);

            return result;
        }

        /// <summary>
        /// Clears the multi-language property values of the matching entities for a culture and saves them
        /// </summary>
        /// <param name="mappedEntity">The entity whose translation is to be removed</param>
        /// <returns>Updated Content Hub entities</returns>
        public async Task<SyncResult> DeleteTranslationAsync(IMappedEntity mappedEntity)
        {
            var contentHubEntitiesToSync = await repository.SearchEntitiesAsync(mappedEntity.TargetType, mappedEntity.TargetIdentifier, mappedEntity.TargetIdentifierValue);
            var result = new SyncResult();
            foreach (var contentHubEntity in contentHubEntitiesToSync)
            {
                // Only the first mapped property is read here, and its value is used as the key
                // into the entity's own value dictionary for that property to find the culture to
                // clear; an empty Properties collection makes First throw.
                var mappedProperty = mappedEntity.Properties.First();
                var status = mappedProperty.Value.Value;
                var propertyValueDict = await GetPropertyDictionary(contentHubEntity, mappedProperty.Key);
                // The indexer throws if the entity's dictionary has no entry for that key, and the
                // CultureInfo constructor throws if the stored value is not a valid culture name.
                var prevIsoCulture = propertyValueDict[status.ToString()];
                var cultureInfo = new System.Globalization.CultureInfo(prevIsoCulture);
                // Every multi-language property is blanked for that one culture, and the mapped
                // properties are applied afterwards so their values win over the cleared ones.
                foreach (var property in contentHubEntity.Properties.Where(p => p.IsMultiLanguage))
                {
                    contentHubEntity.SetPropertyValue(property.Name, cultureInfo, string.Empty);
                }
                await MapPropertiesAsync(contentHubEntity, mappedEntity.Properties);
            }
            // Saving happens in a second pass, so an exception while clearing any entity leaves
            // all entities unsaved rather than a partial set.
            foreach (var contentHubEntity in contentHubEntitiesToSync)
            {
                var id = await this.repository.SaveEntityAsync(contentHubEntity);
                result.TrackUpdate(contentHubEntity.IsNew, id);
            }
            return result;
        }

        
        /// <summary>
        /// Removes the supplied relations from the matching entities and saves them
        /// </summary>
        /// <param name="mappedEntity">The entity whose relations are to be removed</param>
        /// <returns>Updated Content Hub entities</returns>
        public async Task<SyncResult> DeleteRelationAsync(IMappedEntity mappedEntity)
        {
            var contentHubEntitiesToSync = await repository.SearchEntitiesAsync(mappedEntity.TargetType, mappedEntity.TargetIdentifier, mappedEntity.TargetIdentifierValue);
            var result = new SyncResult();
            foreach (var contentHubEntity in contentHubEntitiesToSync)
            {
                await MapPropertiesAsync(contentHubEntity, mappedEntity.Properties);
                var relatedEntities = await this.DeleteRelations(contentHubEntity, mappedEntity.Relations).ToListAsync();
                // Union keeps the parent first and drops a related entity that is the same
                // reference as the parent; null results from relations that could not be resolved
                // and unchanged entities are filtered out, so only dirty entities are saved.
                var entitiesToUpdate = (new[] { contentHubEntity }).Union(relatedEntities).Where(e => e != null && e.IsDirty).ToList();
                foreach (var updatedEntity in entitiesToUpdate)
                {
                    var id = await this.repository.SaveEntityAsync(updatedEntity);
                    result.TrackUpdate(updatedEntity.IsNew, id);
                }
            }
            return result;
        }


        /// <summary>
        /// Gets or creates a parent entity, sets the child based on relations and maps properties
        /// </summary>
        /// <param name="mappedEntity">The child entity to be created and/or saved</param>
        /// <returns>New or updated Content Hub entities</returns>
        private async Task<SyncResult> SyncEntitiesAsync(IMappedEntity mappedEntity)
        {
            var contentHubEntitiesToSync = await GetEntitiesToSync(mappedEntity);
            var result = new SyncResult();
            foreach (var contentHubEntity in contentHubEntitiesToSync)
            {
                await MapPropertiesAsync(contentHubEntity, mappedEntity.Properties);
                var relatedEntities = await CreateRelations(contentHubEntity, mappedEntity.Relations).ToListAsync();
                // Same rule as for deletion: the parent and each related entity are saved once,
                // and only when dirty, with nulls from unresolved relations skipped.
                var entitiesToUpdate = new[] { contentHubEntity }.Union(relatedEntities).Where(e => e != null && e.IsDirty).ToList();
                foreach (var updatedEntity in entitiesToUpdate)
                {
                    var id = await this.repository.SaveEntityAsync(updatedEntity);
                    result.TrackUpdate(updatedEntity.IsNew, id);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds relations to a parent Content Hub entity based on the supplied relations
        /// </summary>
        /// <param name="contentHubEntity">The Content Hub parent entity to be updated</param>
        /// <param name="relations">The relations for the supplied Content Hub entity</param>
        /// <returns>Asynchronous collection of Content Hub entities</returns>
        public async IAsyncEnumerable<IEntity> CreateRelations(IEntity contentHubEntity, List<MappedEntity> relations)
        {
            // A null relations list yields nothing, so only the parent entity is considered for
            // saving.
            if (relations != null)
            {
                foreach (var relation in relations)
                {
                    var relatedEntity = await this.CreateRelationAsync(contentHubEntity, relation);
                    if (relatedEntity != null)
                    {
                        // Properties are mapped onto the related entity only when it was found; a
                        // null is still yielded so the caller sees one result per relation.
                        await this.MapPropertiesAsync(relatedEntity, relation.Properties);
                    }
                    yield return relatedEntity;
                }
            }
        }


        /// <summary>
        /// Removes relations from a parent Content Hub entity based on the supplied relations
        /// </summary>
        /// <param name="contentHubEntity">The Content Hub parent entity to be updated</param>
        /// <param name="relations">The relations for the supplied Content Hub entity</param>
        /// <returns>Asynchronous collection of Content Hub entities</returns>
        public async IAsyncEnumerable<IEntity> DeleteRelations(IEntity contentHubEntity, List<MappedEntity> relations)
        {
            // A null relations list yields nothing.
            if (relations != null)
            {
                foreach (var relation in relations)
                {
                    var relatedEntity = await this.DeleteRelationAsync(contentHubEntity, relation);
                    if (relatedEntity != null)
                    {
                        // The related entity can carry property changes of its own, which makes it
                        // dirty and gets it saved with the parent.
                        await this.MapPropertiesAsync(relatedEntity, relation.Properties);
                    }
                    yield return relatedEntity;
                }
            }
        }


        private async Task<IEntity> DeleteRelationAsync(IEntity contentHubEntity, IMappedEntity relation)
        {
            var entities = await this.repository.SearchEntitiesAsync(relation.TargetType, relation.TargetIdentifier, relation.TargetIdentifierValue);
            // When several entities match, the one created most recently is used.
            var relatedEntity = entities?.OrderByDescending(entity => entity.CreatedOn).FirstOrDefault();

            if (relatedEntity == null)
            {
                this.logger.LogWarning($"There is not any Entity with a the property {relation.TargetIdentifier}='{relation.TargetIdentifierValue}' to associate with the {contentHubEntity.Identifier} {contentHubEntity.DefinitionName} entity");
                return null;
            }
            // An unparseable or missing role name becomes null rather than failing, and the
            // relation is then looked up by type alone.
            RelationRole? relationRole = Enum.TryParse<RelationRole>(relation.RelationRole, out var role) ? role : default(RelationRole?);

            // The relation is loaded from the hub when missing, so the current set of linked ids is modified, not a
            // possibly unloaded local copy.
            var relationNullable = await contentHubEntity.GetRelationAsync(relation.RelationType, relationRole, MemberLoadOption.LazyLoading);
            if (relationNullable == null)
            {
                this.logger.LogWarning($"There is not a relation with the name {relation.TargetType}");
                return null;
            }

            RemoveRelationIdsAsync(relationNullable, relatedEntity.Id);

            return relatedEntity;
        }

        /// <summary>
        /// Gets a list of entities to update or if they do not exist creates them with the correct type
        /// </summary>
        /// <param name="mappedEntity">The entity to be synced with the Content Hub</param>
        /// <returns>Asnyc task of List of IEntities  </returns>
        private async Task<IList<IEntity>> GetEntitiesToSync(IMappedEntity mappedEntity)
        {
            var contentHubEntities = await repository.GetEntitiesAsync(DefinitionName, mappedEntity.TargetIdentifier, mappedEntity.TargetIdentifierValue);
            // Existing matches are all updated; a new entity is created only when none match.
            if (contentHubEntities.Any())
            {
                return contentHubEntities;
            }

            var contentHubEntity = await repository.CreateEntityAsync(DefinitionName);
            // A new entity takes the identifier value as its Identifier; it is not saved here, and
            // SyncEntitiesAsync saves it after mapping.
            contentHubEntity.Identifier = mappedEntity.TargetIdentifierValue;
            contentHubEntities.Add(contentHubEntity);
            return contentHubEntities;
        }

        /// <summary>
        /// Verifies that the target sync property, defaults to identifier and confirms a property exists
        /// with a name of whatever is in the TargetIdentifier or identifier
        /// </summary>
        /// <param name="productEntity">The target entity to sync</param>
        /// <returns>Async task</returns>
        private async Task VerifyTargetSyncProperty(IMappedEntity productEntity)
        {
            // An empty or whitespace TargetIdentifier falls back to "identifier", and the caller's
            // mapped entity is changed in place so later lookups use the same key.
            if (string.IsNullOrWhiteSpace(productEntity.TargetIdentifier))
            {
                productEntity.TargetIdentifier = "identifier";
            }

            // The "identifier" key is matched case-insensitively and is not checked against the
            // schema; any other key must exist as a property of DefinitionName or the sync throws.
            if (!productEntity.TargetIdentifier.Equals("identifier", StringComparison.InvariantCultureIgnoreCase))
            {
                await ValidateSyncPropertyExists(productEntity.TargetIdentifier);
            }
        }

        /// <summary>
        /// Validates that the syncProperty exists in the schema for the DefinitionName
        /// </summary>
        /// <param name="syncProperty">The property defined in the Target Identifier</param>
        /// <returns>Async task</returns>
        private async Task ValidateSyncPropertyExists(string syncProperty)
        {
            // A null definition means the property is absent from the schema; the error is logged
            // before it is thrown so it is recorded even if the caller swallows it.
            var mainTypeProperty = await repository.GetPropertyDefinitionAsync(DefinitionName, syncProperty);
            if (mainTypeProperty is null)
            {
                var exception = new PropertyNotFoundException($"Invalid property name '{syncProperty}', it does not exist in the {DefinitionName} schema.");
                logger.LogError(exception, exception.Message);
                throw exception;
            }
        }


        /// <summary>
        /// Sets a relationship between the supplied Content Hub entity and the IMappedEntity
        /// </summary>
        /// <param name="contentHubEntity">The Content Hub entity to be synced</param>
        /// <param name="relation">The relationship to set for this entity</param>
        /// <returns>Async task</returns>
        private async Task<IEntity> CreateRelationAsync(IEntity contentHubEntity, IMappedEntity relation)
        {
            var entities = await this.repository.GetEntitiesAsync(relation.TargetType, relation.TargetIdentifier, relation.TargetIdentifierValue);
            // Several matches resolve to the most recently created entity; none logs a warning and
            // yields null, which the caller skips.
            var relatedEntity = entities?.OrderByDescending(entity => entity.CreatedOn).FirstOrDefault();

            if (relatedEntity == null)
            {
                this.logger.LogWarning($"There is not any Entity with a the property {relation.TargetIdentifier}='{relation.TargetIdentifierValue}' to associate with the {contentHubEntity.Identifier} {contentHubEntity.DefinitionName} entity");
                return null;
            }

            // A role string that does not parse to RelationRole is treated as no role.
            RelationRole? relationRole = Enum.TryParse<RelationRole>(relation.RelationRole, out var role) ? role : default(RelationRole?);

            var relationNullable = await contentHubEntity.GetRelationAsync(relation.RelationType, relationRole, MemberLoadOption.LazyLoading);
            if (relationNullable == null)
            {
                this.logger.LogWarning($"There is not a relation with the name {relation.TargetType}");
                return null;
            }

            SetRelationIdsAsync(relationNullable, relatedEntity.Id);

            return relatedEntity;

        }
    }
}
