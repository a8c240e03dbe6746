/*
 * Turns a source entity's JSON properties into a MappedEntity for the target system, driven by an
 * operation-specific mapping config fetched from the repository. MapDataverseEntityAsync resolves
 * the identifier, the locale, the properties and the relations. Each value passes through
 * MapProperty, which reads it by JSON path or takes the key literally, checks required values,
 * translates it through a lookup mapping, falls back to a default and then renders an optional
 * Scriban template. The service keeps no state besides its logger and repository, so calls don't
 * affect one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Models.MappingConfig;
using GARVIVEX.ProductSync.Common.Repository;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Scriban;
using Scriban.Runtime;
using Formatting = Newtonsoft.Json.Formatting;
using Task = System.Threading.Tasks.Task;

namespace GARVIVEX.ProductSync.Common.Services
{
    public class MappingService : IMappingService
    {
        public static readonly string UpdateOperation = "Update";

        private readonly ILogger<MappingService> logger;
        private readonly IMappingConfigRepository mappingConfigRepository;

        public MappingService(ILogger<MappingService> logger, IMappingConfigRepository mappingConfigRepository)
        {
            this.logger = logger;
            this.mappingConfigRepository = mappingConfigRepository;
        }

        public async Task<MappedEntity> MapDataverseEntityAsync(DataverseEntity dataverseEntity)
        {
            var entityType = dataverseEntity.Type;
            var operationType = dataverseEntity.Operation;
            // The comparison ignores case, so "UPDATE" and "update" both put property mapping into
            // update mode, where read-only properties are left out.
            var isUpdate = IsUpdateOperation(operationType);
            // The operation is lower-cased before the lookup, so "Create" and "create" pass the
            // same argument to the repository.
            var entityMappingConfig = await mappingConfigRepository
                .GetOperationMappingConfigAsync(entityType, dataverseEntity.Operation.ToLower());

            var targetIdentifierValue = MapIdentifierKey(dataverseEntity, entityMappingConfig);

            // Reached when the mapped identifier is not a JValue or holds no value. A missing
            // identifier with no default has already thrown inside MapProperty, because the
            // identifier is mapped as required.
            if (targetIdentifierValue is null)
                throw new ArgumentNullException("Missing " + entityMappingConfig.Entity.SourceIdentifier + " token in the input json parameter.");

            logger.LogInformation("Mapping Entity with identifier " + targetIdentifierValue);

            // Null when the config has no localization section. Otherwise it is passed to every
            // property but attached only to those marked Localized.
            var locale = MapLocale(dataverseEntity.Properties, entityMappingConfig.Entity.Localization);

            // Properties and Relations stay null, not empty, when the config has no such section.
            return new MappedEntity
            {
                TargetIdentifier = entityMappingConfig.Entity.TargetIdentifier,
                TargetIdentifierValue = targetIdentifierValue,
                TargetType = entityMappingConfig.Entity.TargetType,
                Properties = entityMappingConfig.Entity.Properties != null ? MapProperties(dataverseEntity.Properties, entityMappingConfig.Entity.Properties, isUpdate, locale): null,
                Relations = entityMappingConfig.Relations != null ? MapRelations(dataverseEntity.Properties, entityMappingConfig) : null
            };
        }

        public async Task<string> GetTargetIdentifierName(IMappedEntity mappedEntity, string operation)
        {
            var targetEntity = mappedEntity.TargetType;
            var entityMappingConfig = await mappingConfigRepository.GetOperationMappingConfigAsync(targetEntity, operation);
            return entityMappingConfig.Entity.TargetIdentifier;
        }

        private static string MapIdentifierKey(DataverseEntity dataverseEntity, EntityMappingConfig mappingConfig)
        {
            // Only the second tuple item, the value after templating, is used; without a template
            // it equals the mapped value. The identifier is always mapped as required.
            var (_, targetIdentifierValue) = MapProperty(dataverseEntity.Properties, mappingConfig.Entity.SourceIdentifier,
                    sourceTemplate: mappingConfig.Entity.SourceIdentifierTemplate, isRequired: true, sourceDefault: mappingConfig.Entity.SourceIdentifierDefault);

            // Anything that is not a JValue, such as the JObject produced by an object template,
            // yields null here and triggers the caller's exception.
            return targetIdentifierValue is JValue jValue ? jValue.Value?.ToString() : null;
        }

        private static bool IsUpdateOperation(string operationType)
        {
            return operationType.ToLowerInvariant() == UpdateOperation.ToLowerInvariant();
        }

        private static Dictionary<string, MappedProperty> MapProperties(JObject properties, List<PropertyConfig> propertyConfigs, bool isUpdate, string locale)
        {
            // On update, read-only properties are filtered out, so they are sent for every
            // operation except update. ToDictionary throws if two property configs share a Target
            // name.
            return propertyConfigs.Where(p => !isUpdate || !p.ReadOnly)
                                  .ToDictionary(k => k.Target, k => new MappedProperty()
                                  {
                                      Value = MapProperty(properties, k.Source,
                                          sourceTemplate: k.SourceTemplate, isStatic: k.IsStatic, isRequired: k.IsRequired,
                                          sourceDefault: k.SourceDefault, locale: locale).Item2,
                                      Strategy = k.Strategy,
                                      Locale = k.Localized ? locale : null
                                  });
        }

        private List<MappedEntity> MapRelations(JObject properties, EntityMappingConfig entityMappingConfig)
        {
            // Each relation's source identifier goes through the relation's lookup mapping,
            // default and template. Relations are never required: any relation whose value or
            // templated value comes out null is dropped instead of failing the call.
            var relations = entityMappingConfig.Relations?.Select(r =>
                {
                    var (sourceValue, templateValue) = MapProperty(properties, r.SourceIdentifier,
                    r.Mapping, r.SourceIdentifierTemplate, sourceDefault: r.SourceIdentifierDefault);
                    // The raw and templated values are carried together so the filter can test
                    // both. The templated value becomes the relation identifier through ToString,
                    // which gives the text of a string JValue and the JSON of an object or array.
                    // Relation properties are mapped as a non-update with no locale, so read-only
                    // properties are kept and Localized ones get a null locale.
                    return new { Value = sourceValue, TemplateValue = templateValue, EntityConfig = r };
                }).Where(i => i.Value != null && i.TemplateValue != null).Select(i => new MappedEntity
                {
                    TargetType = i.EntityConfig.TargetType,
                    TargetIdentifier = i.EntityConfig.TargetIdentifier,
                    RelationType = i.EntityConfig.RelationType,
                    RelationRole = i.EntityConfig.RelationRole,
                    TargetIdentifierValue = i.TemplateValue.ToString(),
                    Properties = i.EntityConfig.Properties != null ? MapProperties(properties, i.EntityConfig.Properties, false, null) : null
                });
            // ToList runs the deferred query, so the MapProperty calls for relations, and any
            // exceptions they raise, happen here.
            return relations?.ToList();
        }

        private static (object, object) MapProperty(JObject properties, object key, Dictionary<string, string> mapping = null,
            object sourceTemplate = null, bool isStatic = false, bool isRequired = false, object sourceDefault = null, string locale = null)
        {
            // A static property uses its configured key itself as the value instead of reading a
            // JSON path; for example, a Source of "Default" with IsStatic set yields "Default".
            var sourceValue = isStatic ? key : QueryJson(properties, key.ToString());
            // The required check counts a configured default as present, so it throws only for a
            // value that is missing and has no default.
            if (isRequired && MapDefaultValue(sourceValue, sourceDefault) is null)
                throw new ArgumentNullException($"Parameter {key} is required. Please match mapping config file and input json file.");
            // Translation runs before the default is applied, so defaults are never looked up in
            // the mapping.
            sourceValue = MapSourceValue(sourceValue, mapping);
            sourceValue = MapDefaultValue(sourceValue, sourceDefault);
            // The template sees the final value after mapping and default. The tuple returns both
            // values, and each caller picks the one it needs.
            var tmValue = TemplateSourceValue(properties, sourceValue, sourceTemplate, locale);
            return (sourceValue, tmValue);
        }

        private static object QueryJson(JObject properties, string key)
        {
            // Returns the token the path selects, or null when nothing matches. SelectToken throws
            // if a path matches more than one token.
            var sourceValue = properties.SelectToken(key);
            return sourceValue?.Value<object>();
        }
        private static string MapLocale(JObject properties, LocalizationConfig localizationConfig = null)
        {
            if (localizationConfig is null) return null;
            var sourceValue = QueryJson(properties, localizationConfig.Source);
            // The locale source goes through the same lookup mapping as properties; for example,
            // "English" with mapping {"English":"en-US"} gives "en-US".
            return MapSourceValue(sourceValue, localizationConfig.Mapping)?.ToString();
        }

        private static object MapDefaultValue(object value, object defaultValue)
        {
            // Only a missing value (C# null) is replaced; for example, null with default "N/A"
            // gives "N/A", while any present value is kept.
            return value is null && defaultValue is not null ? defaultValue : value;
        }

        private static object MapSourceValue(object value, Dictionary<string, string> mapping = null)
        {
            // Only string JValues are translated; numbers, objects and plain CLR values pass
            // through unchanged. A string comes back as a plain string even when no key matches:
            // with mapping {"Red":"R"}, "Red" gives "R" and "Blue" gives "Blue", neither as a
            // JValue.
            if (mapping is not null && (value as JValue)?.Value is string strValue)
            {
                return mapping.TryGetValue(strValue, out var newValue) ? newValue : strValue;
            }
            return value;
        }

        private static object TemplateSourceValue(JObject properties, object value, object template, string locale)
        {
            // With no template there is no Scriban work at all, and the mapped value is returned
            // as it is.
            if (template == null) return value;

            var obj = new ScriptObject();
            // Templates can call queryJson with a JSON path to read any other property of the same
            // source entity, not only the mapped one.
            obj.Import("queryJson", new Func<string, object>(jsonPath =>
            {
                return QueryJson(properties, jsonPath);
            }));
            // The current value and the locale are exposed as template globals alongside
            // queryJson.
            obj.Import(new
            {
                sourceValue = value,
                locale
            });

            var context = new TemplateContext();
            context.PushGlobal(obj);

            switch (template)
            {
                // For array and object templates the whole serialized JSON text is the Scriban
                // template. Expressions inside string values are therefore rendered, and the
                // output must still parse as JSON.
                case JArray:
                    {
                        // The array is wrapped under an Object property, so the rendered text is
                        // read back into the wrapper and its Object is returned.
                        var rawJson = JsonConvert.SerializeObject(new WrapperObject { Object = template });
                        var resultJson = Template.Parse(rawJson).Render(context);
                        return JsonConvert.DeserializeObject<WrapperObject>(resultJson).Object;
                    }
                case JObject:
                    {
                        var rawJson = JsonConvert.SerializeObject(template);
                        var resultJson = Template.Parse(rawJson).Render(context);
                        return JsonConvert.DeserializeObject(resultJson);
                    }
                // String templates render to text, which is wrapped in a JValue, the shape
                // MapIdentifierKey accepts.
                case string:
                    {
                        var rawString = template.ToString();
                        var resultString = Template.Parse(rawString).Render(context);
                        return new JValue(resultString);
                    }
                // Other template types, such as numbers, are ignored, and the value is returned
                // without templating.
                default:
                    break;
            }

            return value;
        }

        private class WrapperObject
        {
            public object Object { get; set; }
        }
    }
}
