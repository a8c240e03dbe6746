using System;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Utilities
{
    /// <summary>
    /// A Json converter that explicitly serialize and deserialize according to a concrete type parameter.
    /// Prevents using information from the property/field declaration of the type parameter.
    /// </summary>
    /// <typeparam name="TConcrete">The type which should be used for type deductions.</typeparam>
    public class ConcreteTypeConverter<TConcrete> : JsonConverter
    {
        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            // Accepts any type, so the converter applies wherever the attribute places it.
            return true;
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reads the JSON as TConcrete whatever type is declared, so an interface-typed member
            // can be filled with a concrete class.
            return serializer.Deserialize<TConcrete>(reader);
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes with the value's own serialization and no type mapping.
            serializer.Serialize(writer, value);
        }
    }
}
