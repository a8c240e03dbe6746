/*
 * Newtonsoft.Json converter that deserializes any target as TConcrete, and serializes values with
 * the calling serializer.
 */
using Newtonsoft.Json;
using System;

namespace Dortenex.M.Framework.Essentials.Json
{
    /// <typeparam name="TConcrete">The type of the class that is being converted.</typeparam>
    public class ConcreteTypeConverter<TConcrete> : JsonConverter
    {
        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // objectType is ignored; the result is always deserialized as TConcrete.
            return serializer.Deserialize<TConcrete>(reader);
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
