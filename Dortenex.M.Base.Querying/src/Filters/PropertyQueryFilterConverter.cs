/*
 * Deserializes a property filter from JSON in two passes. The serializer first fills the filter's
 * mapped fields, then the raw "value" or "values" token is converted again according to
 * "data_type". This way the filter's Value holds a typed CLR value, such as a long or a
 * DateTimeOffset. Writing is left to the default serializer because CanWrite is false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    public class PropertyQueryFilterConverter : JsonConverter
    {
        /// <inheritdoc />
        public override bool CanWrite => false;

        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            // Throwing here means the converter cannot be registered in a serializer's converter
            // list, which calls CanConvert; it is reached through the JsonConverter attribute on
            // the class, which skips that check.
            throw new NotSupportedException("This converter can only be used as an attribute on a property.");
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole token is buffered so it can be read twice; a token that is not a JSON
            // object fails this cast.
            var jsonObject = (JObject)JToken.ReadFrom(reader);

            // first populate the filter with all known properties
            var filter = new PropertyQueryFilter();

            using (var jsonReader = jsonObject.CreateReader())
            {
                // Populate fills the existing instance directly, so the class's converter
                // attribute is not run again for it.
                serializer.Populate(jsonReader, filter);
            }

            var dataTypeString = jsonObject.Property("data_type").Value.Value<string>();

            // Parsing ignores case, so "decimal" and "Decimal" both select FilterDataType.Decimal.
            if (!Enum.TryParse(dataTypeString, true, out FilterDataType dataType))
            {
                throw new NotSupportedException($"Datatype '{dataTypeString}' is not supported.");
            }

            var valueProperty = jsonObject.Property("value");
            var valuesProperty = jsonObject.Property("values");

            // see what to do based on the dataType
            if (valueProperty != null)
            {
                // A "value" property wins: when both are present, "values" is left as Populate
                // filled it.
                filter.Value = JTokenToObject(dataType, valueProperty.Value);
            }
            else if (valuesProperty != null)
            {
                var values = valuesProperty.Value as JArray;

                // Select is lazy, so each item is converted only when Values is enumerated, and
                // again on every enumeration; a bad item throws at that point rather than here. A
                // "values" token that is not an array makes values null, and Select then throws.
                filter.Values = values.Select(t => JTokenToObject(dataType, t));
            }

            return filter;
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts a <see cref="JToken"/> to its concrete object value.
        /// </summary>
        /// <param name="dataType">The data-type to convert it to.</param>
        /// <param name="token">The token to convert.</param>
        /// <returns>The converted object.</returns>
        private static object JTokenToObject(FilterDataType dataType, JToken token)
        {
            // None falls through to the default branch and throws, even though
            // FilterDataType defines it.
            switch (dataType)
            {
                // For data_type "int" and value 5, this returns a boxed int 5. Value<T> converts
                // the token, so a token that cannot convert, such as "abc" for Int, throws from
                // Newtonsoft.
                case FilterDataType.String:
                    return token.Value<string>();
                
                case FilterDataType.Long:
                    return token.Value<long>();

                case FilterDataType.Int:
                    return token.Value<int>();

                case FilterDataType.Float:
                    return token.Value<float>();

                case FilterDataType.Decimal:
                    return token.Value<decimal>();

                case FilterDataType.DateTimeOffset:
                    return token.Value<DateTimeOffset>();

                case FilterDataType.DateTime:
                    return token.Value<DateTime>();

                case FilterDataType.Bool:
                    return token.Value<bool>();

                default:
                    throw new NotSupportedException($"Property data-type '{dataType}' is not supported.");
            }
        }
    }
}
