using System;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a converter which converts Json to a query property filter.
    /// </summary>
    public class PropertyQueryFilterConverter : JsonConverter
    {
        /// <summary>
        /// Returns a value indicating whether this converter supports writing Json.
        /// </summary>
        public override bool CanWrite => false;

        /// <summary>
        /// Returns a value indicating whether this converter can convert the specified object type.
        /// </summary>
        /// <param name="objectType">
        /// The <see cref="Type"/> of the object.
        /// </param>
        /// <returns>
        /// Returns a value of <value>true</value> if the specified object type can be converted using this converter.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            throw new NotSupportedException("This converter can only be used as an attribute on a property.");
        }

        /// <summary>
        /// Reads and converts Json to an object.
        /// </summary>
        /// <param name="reader">
        /// The Json data reader.
        /// </param>
        /// <param name="objectType">
        /// The <see cref="Type"/> of the object being read.
        /// </param>
        /// <param name="existingValue">
        /// The existing object value.
        /// </param>
        /// <param name="serializer">
        /// The Json serializer.
        /// </param>
        /// <returns>
        /// Returns the read object.
        /// </returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Buffers the whole object in a JObject so it can be read twice: once by Populate, and
            // again below for the raw value tokens.
            JObject obj = (JObject)JToken.ReadFrom(reader);
            PropertyQueryFilter targetObject = new PropertyQueryFilter();
            using (var objReader = obj.CreateReader())
            {
                // Populate fills the simple members such as operator, property, data type and
                // culture. Value and Values are then replaced below with typed values.
                serializer.Populate(objReader, targetObject);
            }

            // Parsing ignores case, so "long" and "Long" both select FilterDataType.Long.
            var dataTypeStr = obj.Property("data_type").Value.Value<string>();
            if (!Enum.TryParse(dataTypeStr, true, out FilterDataType dataType))
            {
                throw new NotSupportedException($"Datatype '{dataTypeStr}' is not supported.");
            }

            var value = obj.Property("value");
            var values = obj.Property("values");

            // When both "value" and "values" are present, only "value" is typed. When neither is
            // present, whatever Populate assigned stays in place.
            if (value != null)
            {
                targetObject.Value = JTokenToObject(dataType, value.Value);
            }
            else if (values != null)
            {
                var arr = values.Value as JArray;
                // Values is a lazy sequence, so each token is converted only when enumerated. A
                // bad element throws at enumeration time, and the conversion runs again on every
                // enumeration.
                targetObject.Values = arr.Select(t => JTokenToObject(dataType, t));
            }

            return targetObject;
        }

        /// <summary>
        /// Writes the Json representation of the object.
        /// </summary>
        /// <param name="writer">
        /// The Json data writer.
        /// </param>
        /// <param name="value">
        /// The object instance value.
        /// </param>
        /// <param name="serializer">
        /// The Json serializer.
        /// </param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
                
        /// <summary>
        /// Converts a given <see cref="JToken"/> instance to the appropriate object instance.
        /// </summary>
        /// <param name="dataType">
        /// The datatype of the token.
        /// </param>
        /// <param name="token">
        /// The <see cref="JToken"/> instance.
        /// </param>
        /// <returns>
        /// Returns the converted <see cref="JToken"/>.
        /// </returns>
        private static object JTokenToObject(FilterDataType dataType, JToken token)
        {
            // Maps each data type to a Json.NET Value<T> conversion. A data type without a case
            // here throws rather than passing the raw token through.
            switch (dataType)
            {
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
