/*
 * Applies mapped values to an entity's properties and edits relation id lists, picking per
 * property among a plain replace, add or remove on a delimited string list, add or remove by key
 * on a JSON dictionary string, and per-culture writes for multi-language properties.
 * MapPropertiesAsync hands each entry to MapPropertyAsync, which converts the value to the schema
 * data type through ChangeType before reading the current stored value and writing the result
 * back. The delimiter is read once at construction and is used both to split stored lists and to
 * join them again. A failure on one property is logged and does not stop the others.
 */
using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Repository;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    /// <summary>
    /// Base for synchronizers; the protected helpers share the logger, the repository (used only to
    /// check that a definition exists) and the delimiter.
    /// </summary>
    public abstract class EntitySynchronizerBase
    {
        /// <summary>
        ///     Property that Holds the definition to be used to handle the entities.
        /// </summary>
        public string DefinitionName { get; set; }

        /// <summary>
        /// Separator for list-valued string properties, read from the
        /// "ConfigurationSettings:DefaultSeparator" key; stored lists must use this same separator
        /// or they split wrongly.
        /// </summary>
        private readonly string delimiter;
        private readonly ILogger<EntitySynchronizerBase> logger;
        private readonly IContentHubRepository repository;


        protected EntitySynchronizerBase(IContentHubRepository repository, ILogger<EntitySynchronizerBase> logger, IConfigurationReader configurationReader)
        {
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            delimiter = configurationReader.GetConfigurationValue("ConfigurationSettings:DefaultSeparator");
        }

        /// <summary>
        /// A null entity or a null property map is logged and skipped without throwing; otherwise
        /// entries are applied one at a time, each awaited before the next starts.
        /// </summary>
        protected virtual async Task MapPropertiesAsync(IEntity entity, Dictionary<string, MappedProperty> entityProperties)
        {
            if (entity is null)
            {
                logger.LogWarning("Trying to map a Null entity, map process was skipped");
                return;
            }


            if (entityProperties is null)
            {
                logger.LogWarning("Trying to map Null properties, map process was skipped");
                return;
            }

            var message = entity.IsNew
                ? $"Creating new {entity.DefinitionName} entity"
                : $"Updating {entity.DefinitionName} entity with identifier {entity.Identifier}";

            logger.LogInformation(message);

            foreach (var (property, mappedProperty) in entityProperties)
            {
                await MapPropertyAsync(entity, property, mappedProperty);
            }
        }


        /// <summary>
        /// The whole body sits in a try block, so any exception, including one thrown by
        /// CultureInfo, JSON parsing or a setter, is logged as a warning and swallowed, leaving
        /// that property unchanged.
        /// </summary>
        protected virtual async Task MapPropertyAsync(IEntity entity, string propertyName, MappedProperty mappedProperty)
        {
            try
            {
                // A null value never clears a property; the current value is kept.
                if (mappedProperty.Value == null)
                {
                    logger.LogInformation($"The property with the name '{propertyName}' does not allow Null values, mapping for this property was skipped");
                    return;
                }

                var property = await entity.GetPropertyAsync(propertyName);
                if (property is null)
                {
                    logger.LogInformation($"The property with the name '{propertyName}' does not exist in the '{entity.DefinitionName}' schema, it was skipped");
                    return;
                }

                // Parse very value to the right datatype.
                if (mappedProperty.Value is IConvertible)
                {
                    // Only IConvertible values such as strings and numbers are converted, e.g.
                    // "12" for an Int32 property becomes 12; JObject and JArray values pass
                    // through untouched, which the key-value and multi-language branches rely on.
                    mappedProperty.Value = ChangeType(mappedProperty.Value, property.DataType);
                }


                switch (mappedProperty.Strategy)
                {
                    case PropertyUpdateStrategies.Update:
                    {
                        // With a locale only that one culture is written; without one the value
                        // must be a JSON array of per-culture entries.
                        if (property.IsMultiLanguage && mappedProperty.Locale != null)
                        {
                            MapPropertyLocale(entity, propertyName, mappedProperty);
                            break;
                        }

                        if (property.IsMultiLanguage)
                        {
                            MapMultiLanguageProperty(entity, propertyName, mappedProperty);
                            break;
                        }

                        entity.SetPropertyValue(propertyName, mappedProperty.Value);
                        break;
                    }

                    case PropertyUpdateStrategies.Add:
                    {
                        // For multi-language properties Add writes only the cultures listed in the
                        // array.
                        if (property.IsMultiLanguage)
                        {
                            MapMultiLanguageProperty(entity, propertyName, mappedProperty);
                            break;
                        }

                        // The stored list goes into a set, so duplicates collapse: stored "a,b,a"
                        // plus value "b" with delimiter "," leaves only a and b.
                        var list = (await GetPropertyValuesList(entity, propertyName)).ToHashSet();
                        list.Add(mappedProperty.Value.ToString());

                        entity.SetPropertyValue(propertyName, string.Join(delimiter, list));

                        break;
                    }

                    case PropertyUpdateStrategies.Remove:
                    {
                        // Removing a value that is absent still rewrites the list, dropping
                        // duplicates; an emptied list is stored as an empty string.
                        var list = (await GetPropertyValuesList(entity, propertyName)).ToHashSet();
                        list.Remove(mappedProperty.Value.ToString());

                        entity.SetPropertyValue(propertyName, string.Join(delimiter, list));
                        break;
                    }

                    case PropertyUpdateStrategies.AddKeyValue:
                    {
                        // The value must be a JObject whose first property is the pair, e.g.
                        // {"en":"Red"} adds key en with value Red.
                        var dictionary = await GetPropertyDictionary(entity, propertyName);

                        var keyProperty = (mappedProperty.Value as JObject)?.First as JProperty;
                        var key = keyProperty?.Name;


                        if (key is null)
                        {
                            break;
                        }

                        var value = keyProperty?.Value as JValue;
                        var stringValue = value?.Value as string;

                        // Existing keys are never overwritten, and non-string values such as
                        // numbers are ignored.
                        if (stringValue is null || dictionary.ContainsKey(key))
                        {
                            break;
                        }

                        dictionary.Add(key, stringValue);

                        entity.SetPropertyValue(propertyName, JsonConvert.SerializeObject(dictionary));
                        break;
                    }


                    case PropertyUpdateStrategies.RemoveByKey:
                    {
                        var dictionary = await GetPropertyDictionary(entity, propertyName);
                        // The value's text is the key; a missing key leaves the dictionary as it
                        // was, but it is still written back.
                        dictionary.Remove(mappedProperty.Value.ToString());

                        entity.SetPropertyValue(propertyName, JsonConvert.SerializeObject(dictionary));
                        break;
                    }

                    default:
                    {
                        entity.SetPropertyValue(propertyName, mappedProperty.Value);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogWarning(e, e.Message);
                logger.LogWarning($"Failed to set property {propertyName}");
            }
        }

        /// <summary>
        /// CultureInfo throws for an unknown culture name; MapPropertyAsync catches that.
        /// </summary>
        protected virtual void MapPropertyLocale(IEntity entity, string propertyName, MappedProperty mappedProperty)
        {
            var culture = new CultureInfo(mappedProperty.Locale);
            entity.SetPropertyValue(propertyName, culture, mappedProperty.Value);
        }

        /// <summary>
        /// Expects a JArray of single-property objects such as [{"en-US":"Red"},{"fr-FR":"Rouge"}];
        /// a culture name repeated in the array makes ToDictionary throw.
        /// </summary>
        protected virtual void MapMultiLanguageProperty(IEntity entity, string propertyName, MappedProperty mappedProperty)
        {
            if (!IsOfArrayType(mappedProperty.Value))
            {
                logger.LogInformation($"The property {propertyName} is multiLanguage, nevertheless the value is not in a right format, it was skipped");
                return;
            }

            // Each object's first property name becomes the key and its first value the text.
            var properties = JArray.Parse(mappedProperty.Value.ToString()).ToDictionary(
                k => ((JObject) k).Properties().First().Name,
                v => (v.Values().First()).Value<string>());

            // Add touches only cultures that are both listed and present on the entity; other
            // cultures keep their values.
            if (mappedProperty.Strategy == PropertyUpdateStrategies.Add)
            {
                foreach (var (key, value) in properties)
                {
                    var culture = new CultureInfo(key);
                    if (entity.Cultures.Contains(culture))
                    {
                        entity.SetPropertyValue(propertyName, culture, value);
                    }
                }

                return;
            }

            // Every other strategy rewrites every entity culture: names are matched
            // case-insensitively, and a culture missing from the array gets an empty string
            // because the default pair has a null Value.
            foreach (var culture in entity.Cultures)
            {
                var property = properties.FirstOrDefault(x =>
                    x.Key.Equals(culture.Name, StringComparison.InvariantCultureIgnoreCase));

                entity.SetPropertyValue(propertyName, culture, property.Value ?? string.Empty);
            }
        }

        /// <summary>
        /// Logs and throws ArgumentException when the repository returns no definition for the
        /// name; otherwise returns without a result.
        /// </summary>
        protected virtual async Task ValidateEntityDefinitionExists(string definitionName)
        {
            var entityDefinition = await repository.GetEntityDefinitionAsync(definitionName);
            if (entityDefinition is null)
            {
                var exception = new ArgumentException($"The provided definition '{definitionName}' does not exist.");
                logger.LogError(exception, exception.Message);
                throw exception;
            }
        }

        /// <summary>
        /// Runs synchronously; a null relation or id does nothing. Parent-to-many replaces all
        /// child ids with the one id, child-to-one sets it, child-to-many-parents appends it only
        /// if absent, and other relation kinds are left alone.
        /// </summary>
        protected static void SetRelationIdsAsync(IRelation relation, long? associatedEntityId)
        {
            if (relation is null || associatedEntityId is null)
            {
                return;
            }

            switch (relation)
            {
                case IParentToManyChildrenRelation pRelation:
                    pRelation.SetIds(new[] {associatedEntityId.Value});
                    break;

                case IChildToOneParentRelation cRelation:
                    cRelation.SetId(associatedEntityId);
                    break;

                case IChildToManyParentsRelation cmRelation:
                {
                    List<long> ids = new List<long>();
                    ids.AddRange(cmRelation.GetIds());

                    if (!ids.Contains(associatedEntityId.Value))
                    {
                        ids.Add(associatedEntityId.Value);
                        cmRelation.SetIds(ids);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Works on any relation through GetIds and SetIds; the ids are deduplicated and written
        /// back even when the id was not present.
        /// </summary>
        public static void RemoveRelationIdsAsync(IRelation relation, long? associatedEntityId)
        {
            if (relation is null || associatedEntityId is null)
            {
                return;
            }

            var relatedEntitiesIds = relation.GetIds().ToHashSet();
            relatedEntitiesIds.Remove(associatedEntityId.Value);
            relation.SetIds(relatedEntitiesIds);
        }


        /// <summary>
        /// Reads a string property holding a JSON object; a missing or non-string property, or a
        /// blank value, yields an empty dictionary, while malformed JSON throws to the caller.
        /// </summary>
        protected async Task<Dictionary<string, string>> GetPropertyDictionary(IEntity entity, string propertyName)
        {
            var property = await entity.GetPropertyAsync(propertyName);

            if (property is null || property.DataType != typeof(string))
            {
                logger.LogWarning($"The property with the name '{propertyName}' does not exist in the '{entity.DefinitionName}' schema or is not a string");
                return new Dictionary<string, string>();
            }

            var value = await entity.GetPropertyValueAsync<string>(propertyName);
            return string.IsNullOrWhiteSpace(value) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(value);
        }

        /// <summary>
        /// Splits the stored string on the delimiter without dropping empty entries, so "a,,b"
        /// gives "a", "" and "b".
        /// </summary>
        private async Task<List<string>> GetPropertyValuesList(IEntity entity, string propertyName)
        {
            var property = await entity.GetPropertyAsync(propertyName);

            if (property is null || property.DataType != typeof(string))
            {
                logger.LogWarning($"The property with the name '{propertyName}' does not exist in the '{entity.DefinitionName}' schema or is not a string");
                return new List<string>();
            }

            var value = await entity.GetPropertyValueAsync<string>(propertyName);

            return string.IsNullOrWhiteSpace(value) ? new List<string>() : value.Split(delimiter).ToList();
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; before calling Convert.ChangeType, so "5" for an int? property
        /// becomes 5 and a null value stays null; any conversion failure is logged and the original
        /// value is returned.
        /// </summary>
        private object ChangeType(object value, Type conversionType)
        {
            try
            {
                var converter = conversionType;
                if (converter.IsGenericType && converter.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    if (value == null)
                    {
                        return null;
                    }

                    converter = Nullable.GetUnderlyingType(converter);
                }

                return converter != null
                    ? Convert.ChangeType(value, converter)
                    : value;
            }
            catch
            {
                logger.LogWarning($"Conversion of the value '{value}' to {conversionType.FullName} has failed, mapping will be done with the original value.");
                return value;
            }
        }

        /// <summary>
        /// Compares the exact runtime type, so only a JArray instance passes and null returns
        /// false.
        /// </summary>
        private static bool IsOfArrayType(dynamic dynamicProperty)
        {
            return dynamicProperty != null && dynamicProperty.GetType() == typeof(JArray);
        }
    }
}
