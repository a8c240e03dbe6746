/*
 * Holds and lazily extends the properties loaded for one persisted entity. Properties are stored
 * by name, ignoring case, and the first instance added under a name always stays, so local values
 * are never replaced by later loads. LoadPropertyAsync returns a cached property or fetches only
 * that one from the server through the client. LoadPropertiesAsync checks HasMissingProperties
 * first and, if something is missing, reloads the entity with the requested properties and no
 * relations, then merges in only the names not already held. Both load paths first require that
 * the entity can lazy load.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    internal class PropertyManager
    {
        private readonly IEntity _entity;
        private readonly IMClient _client;
        /// <summary>
        /// The concurrent dictionary lets loads that overlap add entries without corrupting the
        /// map.
        /// </summary>
        private readonly ConcurrentDictionary<string, IProperty> _properties;

        public PropertyManager(IEnumerable<IProperty> properties, IEntity entity, IMClient client)
        {
            SdkGuard.NotNull(nameof(properties), properties);
            SdkGuard.NotNull(nameof(entity), entity);
            SdkGuard.NotNull(nameof(client), client);

            _entity = entity;
            _client = client;
            _properties = new ConcurrentDictionary<string, IProperty>(StringComparer.OrdinalIgnoreCase);

            foreach (var prop in properties)
            {
                // With a duplicate name such as "Title" and "title", the first one is kept and
                // later ones are dropped silently.
                _properties.TryAdd(prop.Name, prop);
            }
        }

        public IProperty GetProperty(string propertyName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(propertyName), propertyName);

            if (_properties.TryGetValue(propertyName, out var value))
            {
                return value;
            }

            // A missing property gives null here and does not trigger a load; use
            // LoadPropertyAsync for that.
            return null;
        }

        public IList<IProperty> GetProperties()
        {
            // Returns a copy, so changes to the returned list do not affect the manager.
            return _properties.Values.ToList();
        }

        public int Count()
        {
            return _properties.Count;
        }

        public async Task<IProperty> LoadPropertyAsync(string propertyName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(propertyName), propertyName);
            // Checked before the cache lookup, so an unpersisted entity throws even for a property
            // that is already present.
            LazyLoadingManager.EnsureLazyLoadingIsPossible(_entity);

            if (_properties.TryGetValue(propertyName, out var value))
            {
                return value;
            }

            var property = await FetchPropertyAsync(propertyName)
                .ConfigureAwait(continueOnCapturedContext: false);

            if (property != null)
            {
                // If another caller added the same name meanwhile, the stored instance is kept,
                // but this caller still gets the instance it fetched.
                _properties.TryAdd(property.Name, property);
            }

            return property;
        }

        public async Task<bool> LoadPropertiesAsync(IPropertyLoadOption propertyLoadOption)
        {
            SdkGuard.NotNull(nameof(propertyLoadOption), propertyLoadOption);
            LazyLoadingManager.EnsureLazyLoadingIsPossible(_entity);

            // Returning false means no server call was made; true means a reload happened, even if
            // it brought nothing new.
            if (!HasMissingProperties(propertyLoadOption))
            {
                return false;
            }

            var loadOptions = new EntityLoadConfiguration(MappingUtilities.SdkCulturesToLoadOption(_entity.Cultures), propertyLoadOption, RelationLoadOption.None);
            // Id.Value is safe here only because the lazy-loading check above requires a persisted
            // entity.
            var clonedEntity = await _client.Entities
                .GetAsync(_entity.Id.Value, loadOptions)
                .ConfigureAwait(continueOnCapturedContext: false);
            // Properties loaded earlier are not overwritten; only names not yet present are added
            // from the fetched copy.
            ImportMissingProperties(clonedEntity);

            return true;
        }

        /// <summary>
        /// A null option or None gives false, and All always gives true, even when everything is
        /// already loaded. For a list, any single absent name gives true: with
        /// ["Title","Description"] and only "Title" held, the result is true.
        /// </summary>
        public bool HasMissingProperties(IPropertyLoadOption propertyLoadOption)
        {
            if (propertyLoadOption == null)
            {
                return false;
            }

            if (propertyLoadOption.LoadOption == LoadOption.All)
            {
                return true;
            }

            if (propertyLoadOption.LoadOption == LoadOption.None ||
                propertyLoadOption.Properties == null ||
                !propertyLoadOption.Properties.Any())
            {
                return false;
            }

            var missingRelation = false;

            // The names are copied to an array first and scanned until the first name the
            // dictionary lacks, ignoring case.
            foreach (var propName in propertyLoadOption.Properties.ToArray())
            {
                if (_properties.ContainsKey(propName))
                {
                    continue;
                }

                missingRelation = true;

                break;
            }

            return missingRelation;
        }

        public void ImportMissingProperties(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            foreach (var property in entity.Properties)
            {
                _properties.TryAdd(property.Name, property);
            }
        }

        private async Task<IProperty> FetchPropertyAsync(string propertyName)
        {
            var culturesOption = MappingUtilities.SdkCulturesToLoadOption(_entity.Cultures);
            var propertyOption = new PropertyLoadOption(propertyName);
            var loadOptions = new EntityLoadConfiguration(culturesOption, propertyOption, RelationLoadOption.None);
            var clonedEntity = await _client.Entities
                .GetAsync(_entity.Id.Value, loadOptions)
                .ConfigureAwait(continueOnCapturedContext: false);

            if (clonedEntity == null)
            {
                return null;
            }

            // Only one property was requested, so the first one returned is taken; null if the
            // server sent none.
            return clonedEntity.Properties.FirstOrDefault();
        }
    }
}
