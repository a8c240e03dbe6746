/*
 * Reads and writes polymorphic member definitions whose JSON carries a "type" name. The
 * constructor registers each concrete class under one name in two maps. ReadJson looks the name up
 * to pick the class to create and fill, and WriteJson looks the runtime class up to stamp the name
 * back on.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models.Converters
{
    public class MemberDefinitionResourceConverter : JsonConverter
    {
        /// <summary>
        /// Maps each name to a factory; the lookup is exact and case-sensitive.
        /// </summary>
        private readonly Dictionary<string, Func<object>> _factories = new Dictionary<string, Func<object>>();
        /// <summary>
        /// Reverse map used on write; it is keyed on the exact runtime type, so a subclass of a
        /// registered class is not found.
        /// </summary>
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

        public override bool CanConvert(Type objectType)
        {
            return typeof(MemberDefinition).GetType().IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var item = JObject.Load(reader);
            // The "type" value must be a scalar; a missing key, or an object or array under
            // "type", ends here.
            if (item["type"] is not JValue type)
            {
                throw new InvalidOperationException("The 'type' property is required on this resource.");
            }

            // For example, {"type":"Long"} selects the LongPropertyDefinition factory, but "long"
            // would not match.
            if (!_factories.TryGetValue(Convert.ToString(type.Value), out var factory))
            {
                throw new InvalidOperationException("The type specified is not known.");
            }

            var value = factory();
            // Fills the new instance through a second reader over the loaded object, because
            // JObject.Load has already consumed the original reader.
            serializer.Populate(item.CreateReader(), value);

            return value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var jValue = JObject.FromObject(value, serializer);
            if (!_names.TryGetValue(value.GetType(), out var typeName))
            {
                throw new InvalidOperationException($"The specified object is of an unknown type. Please register the type in the constructor of {GetType()}.");
            }

            // Puts "type" first so readers meet it before the other properties; the name comes
            // from registration, not from the object.
            jValue.AddFirst(new JProperty("type", typeName));

            jValue.WriteTo(writer);
        }

        private void Configure<T>(string name, Func<T> factory)
            where T : class
        {
            // Registering a name again replaces its factory, and a class registered under two
            // names writes the last one.
            _names[typeof(T)] = name;
            _factories[name] = factory;
        }
    }
}
