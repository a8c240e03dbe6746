/*
 * Reads member conditions polymorphically. The JSON type of the "value" member picks the concrete
 * condition class, which the serializer then fills from the same object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    [JsonConverter(typeof(MemberConditionConverter))]
    public abstract class MemberCondition
    {
        [JsonProperty("member")]
        public string Member { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class MemberConditionConverter : JsonConverter
    {
        public override bool CanRead => true;

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var value = jObject["value"];

            // A boolean value, as in "value": true, yields a BoolMemberCondition.
            if (value.Type == JTokenType.Boolean)
            {
                var boolCondition = new BoolMemberCondition();

                serializer.Populate(jObject.CreateReader(), boolCondition);

                return boolCondition;
            }

            // Any other scalar JValue, such as a string, a number or a JSON null, yields a
            // StringMemberCondition.
            if (value is JValue)
            {
                var stringCondition = new StringMemberCondition();

                serializer.Populate(jObject.CreateReader(), stringCondition);

                return stringCondition;
            }

            // What remains, such as an object or an array, is taken as a relation condition.
            var relationCondition = new RelationMemberCondition();

            serializer.Populate(jObject.CreateReader(), relationCondition);

            return relationCondition;
        }

        public override bool CanConvert(Type objectType) => typeof(MemberCondition).IsAssignableFrom(objectType);
    }
}
