/*
 * Translates entity property values between JSON tokens and SDK property objects. Reading,
 * MapProperties walks the schema's property definitions and resolves each declared type name to a
 * CLR type, nullable for value types and an array when the definition is multi-value. For each
 * definition it builds a culture-insensitive property for data-source and plain values, or a
 * culture-sensitive property holding one value per culture key. Writing, MapProperties(IEntity)
 * and MapDirtyProperties turn properties back into name/token pairs, with multilingual values
 * nested in an object keyed by culture name. Failed value conversions surface as InternalException
 * and unknown type names as ArgumentException.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class PropertyMapper
    {
        /// <summary>
        /// Returns an empty array when the resource or its property bag is null. Output follows
        /// schemaWrapper.Properties, one entry per definition, so resource keys without a
        /// definition are ignored. The resource count is only a capacity hint.
        /// </summary>
        public static IList<IProperty> MapProperties(EntityResource resource, MinimalSchema schemaWrapper, HashSet<CultureInfo> loadedCultures)
        {
            if (resource?.Properties == null)
            {
                return Array.Empty<IProperty>();
            }

            var properties = new List<IProperty>(resource.Properties.Count);

            properties.AddRange(schemaWrapper.Properties.Select(definition => MapProperty(resource, loadedCultures, definition)));

            return properties;
        }

        /// <summary>
        /// The data-source check runs before the multilingual check, so a definition with both
        /// flags is mapped as a data source and is never culture-sensitive.
        /// </summary>
        public static IProperty MapProperty(EntityResource resource, HashSet<CultureInfo> loadedCultures, PropertyData definition)
        {
            string definitionName = definition.Name;
            // The type is resolved before the value is read, so an unsupported type name throws
            // ArgumentException even when the value is null.
            Type dataType = GetType(definition.DataType, definition);
            JToken propertyValue = resource.Properties[definitionName];

            if (definition.HasDataSource)
            {
                return MapDataSource(definition, definitionName, dataType, propertyValue);
            }

            if (definition.IsMultilingual)
            {
                return MapMultiLingualProperty(loadedCultures, definitionName, dataType, propertyValue);
            }

            var value = ConvertType(dataType, propertyValue);

            return new CultureInsensitiveProperty(definitionName, dataType, value);
        }

        /// <summary>
        /// The resolved type is stored on the property, but the value is never converted to it. It
        /// stays a string, or a string array when multi-value, taken from each token's identifier
        /// field. For example, [{"identifier":"a"},{"identifier":"b"}] gives ["a","b"].
        /// </summary>
        private static IProperty MapDataSource(PropertyData definition, string name, Type type, JToken propertyValue)
        {
            if (propertyValue == null || propertyValue.Type == JTokenType.Null)
            {
                return new CultureInsensitiveProperty(name, type, null);
            }

            if (definition.IsMultiValue)
            {
                var array = JArray.FromObject(propertyValue);
                var stringValues = new List<string>(array.Count);

                foreach (var linkValue in array)
                {
                    var stringValue = MapDataSourceValue(linkValue);
                    stringValues.Add(stringValue);
                }

                return new CultureInsensitiveProperty(name, type, stringValues.ToArray());
            }

            string value = MapDataSourceValue(propertyValue);
            return new CultureInsensitiveProperty(name, type, value);
        }

        /// <summary>
        /// An object token with no identifier key yields null.
        /// </summary>
        private static string MapDataSourceValue(JToken dataSourceValue)
            => dataSourceValue == null || dataSourceValue.Type == JTokenType.Null
            ? null
            : dataSourceValue["identifier"]?.ToString();

        /// <summary>
        /// A null value becomes an empty object, so the property is still created, just with no
        /// cultures. Each key goes through the CultureInfo constructor and each value is converted
        /// to the declared type. For example, {"en-US":"Hi","fr-FR":null} gives two entries, the
        /// second one null.
        /// </summary>
        private static IProperty MapMultiLingualProperty(HashSet<CultureInfo> loadedCultures, string name, Type type, JToken propertyValue)
        {
            var multiLingualObject = propertyValue == null || propertyValue.Type == JTokenType.Null
                ? new JObject()
                : JObject.FromObject(propertyValue);

            var propertyValues = new Dictionary<CultureInfo, object>();

            foreach (KeyValuePair<string, JToken> value in multiLingualObject)
            {
                var culture = new CultureInfo(value.Key);
                var cultureValue = ConvertType(type, value.Value);

                propertyValues.Add(culture, cultureValue);
            }

            return new CultureSensitiveProperty(name, type, loadedCultures, propertyValues);
        }

        /// <summary>
        /// Null or JSON null returns null without calling ToObject. Any conversion error is
        /// rethrown as InternalException carrying only the target type name.
        /// </summary>
        private static object ConvertType(Type type, JToken value)
        {
            try
            {
                if (value == null || value.Type == JTokenType.Null)
                {
                    return null;
                }

                return value.ToObject(type);
            }
            catch (Exception)
            {
                throw new InternalException($"Could not map JToken to type '{type.Name}'.");
            }
        }

        /// <summary>
        /// Maps the server's type names to CLR types. Value types become nullable so an absent
        /// value can be null, and multi-value definitions get the array form; for example, Int32
        /// with IsMultiValue becomes int?[].
        /// </summary>
        private static Type GetType(string typeName, PropertyData data)
        {
            Type normalType;

            switch (typeName)
            {
                case "Boolean":
                    normalType = typeof(bool?);
                    break;
                case "Decimal":
                    normalType = typeof(decimal?);
                    break;
                case "Int32":
                    normalType = typeof(int?);
                    break;
                case "Int64":
                    normalType = typeof(long?);
                    break;
                case "DateTime":
                    normalType = typeof(DateTime?);
                    break;
                case "DateTimeOffset":
                    normalType = typeof(DateTimeOffset?);
                    break;
                case "String":
                    normalType = typeof(string);
                    break;
                case "JToken":
                    normalType = typeof(JToken);
                    break;
                default:
                    throw new ArgumentException($"Values of type '{typeName}' are not supported.");
            }

            if (!data.IsMultiValue)
            {
                return normalType;
            }

            return normalType.MakeArrayType();
        }

        /// <summary>
        /// Serializes every property of the entity. MapDirtyProperties below does the same but
        /// keeps only properties flagged IsDirty.
        /// </summary>
        internal static IDictionary<string, JToken> MapProperties(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            var properties = new Dictionary<string, JToken>();

            foreach (var property in entity.Properties)
            {
                var pair = MapProperty(property);

                properties.Add(pair.Key, pair.Value);
            }

            return properties;
        }

        internal static IDictionary<string, JToken> MapDirtyProperties(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            var properties = new Dictionary<string, JToken>();

            foreach (var property in entity.Properties.Where(x => x.IsDirty))
            {
                var pair = MapProperty(property);

                properties.Add(pair.Key, pair.Value);
            }

            return properties;
        }

        /// <summary>
        /// A culture-sensitive property becomes an object keyed by culture name, e.g.
        /// {"en-US":"Hi","nl-BE":null}. A culture-insensitive property becomes its value token.
        /// Null values become a null token without going through JToken.FromObject.
        /// </summary>
        internal static KeyValuePair<string, JToken> MapProperty(IProperty property)
        {
            if (property is CultureSensitiveProperty cultureSensitveProperty)
            {
                var values = cultureSensitveProperty.GetValues();
                var containerObject = new JObject();

                foreach (var value in values)
                {
                    var token = value.Value == null ? null : JToken.FromObject(value.Value);
                    containerObject.Add(value.Key.Name, token);
                }

                return new KeyValuePair<string, JToken>(cultureSensitveProperty.Name, containerObject);
            }
            else if (property is CultureInsensitiveProperty cultureInsensitiveProperty)
            {
                var value = cultureInsensitiveProperty.GetValue<object>();
                JToken token = null;

                if (value != null)
                {
                    token = JToken.FromObject(value);
                }

                return new KeyValuePair<string, JToken>(cultureInsensitiveProperty.Name, token);
            }

            // Any other IProperty implementation is rejected with its runtime type name.
            throw new InternalException($"Property of type '{property.GetType().Name}' is not supported");
        }
    }
}
