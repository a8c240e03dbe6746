/*
 * Converts member definitions to and from JSON by way of a "type" discriminator. On read, the type
 * name picks a factory for the matching definition subclass, and the serializer then fills that
 * instance. On write, the object's runtime type is looked up to get the name, which is put in
 * front of the serialized members. Only types registered in the constructor can be read or
 * written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class MemberDefinitionResourceConverter : JsonConverter
    {
        /// <summary>
        /// Factories keyed by type name for reading. The matching reverse map from runtime type to
        /// name serves writing.
        /// </summary>
        private readonly Dictionary<string, Func<object>> _factories = new Dictionary<string, Func<object>>();
        private readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();

        public MemberDefinitionResourceConverter()
        {
            Configure("Boolean", () => new BooleanPropertyDefinition());
            Configure("DateTime", () => new DateTimePropertyDefinition());
            Configure("DateTimeOffset", () => new DateTimeOffsetPropertyDefinition());
            Configure("Decimal", () => new DecimalPropertyDefinition());
            Configure("Integer", () => new IntegerPropertyDefinition());
            Configure("Long", () => new LongPropertyDefinition());
            Configure("String", () => new StringPropertyDefinition());
            Configure("Json", () => new JsonPropertyDefinition());
            Configure("Relation", () => new RelationDefinition());
        }

        public override bool CanConvert(Type objectType) => typeof(MemberDefinition).GetType().IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            // The "type" member must be a JSON scalar. A missing key, or an object or array in its
            // place, leaves val null.
            var val = jObject["type"] as JValue;

            if (val == null)
            {
                throw new InvalidOperationException("The 'type' property is required on this resource.");
            }

            // Lookup uses the dictionary's default case-sensitive comparer. "Integer" finds
            // IntegerPropertyDefinition, while "integer" throws.
            if (!_factories.TryGetValue(Convert.ToString(val.Value), out var factory))
            {
                throw new InvalidOperationException("The type specified is not known.");
            }

            var target = factory();

            // Populate fills the instance built by the factory with all members of the same
            // JObject, including "type" itself.
            serializer.Populate(jObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var jObject = JObject.FromObject(value, serializer);

            if (!_names.TryGetValue(value.GetType(), out var type))
            {
                throw new InvalidOperationException($"The specified object is of an unknown type. Please register the type in the constructor of {GetType()}.");
            }

            // A runtime type not registered in the constructor has already thrown above. So each
            // written object gets its registered name as its first member, e.g. a
            // RelationDefinition gets "type": "Relation".
            jObject.AddFirst(new JProperty("type", type));

            jObject.WriteTo(writer);
        }

        /// <summary>
        /// Registering the same name or type twice overwrites the earlier entry in that map.
        /// </summary>
        private void Configure<T>(string name, Func<T> factory) where T : class
        {
            _names[typeof(T)] = name;
            _factories[name] = factory;
        }
    }
}
