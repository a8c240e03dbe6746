using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a converter which converts Json to central filter component.
    /// </summary>
    public class QueryFilterConverter : JsonConverter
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
            // A token with no child values yields a null filter. For example, an empty object {}
            // or a bare primitive both come back as null.
            var jToken = JToken.ReadFrom(reader);
            if (!jToken.HasValues)
            {
                return null;
            }

            // Works on a JObject copy so the "type" key can be inspected before choosing a
            // concrete class.
            var jObj = JObject.FromObject(jToken);
            var typeProperty = jObj.Property("type");
            if (typeProperty == null)
            {
                throw new InvalidOperationException("Property 'filter.type' excepted but not found.");
            }

            if (typeProperty.Value == null)
            {
                throw new InvalidOperationException("Property 'filter.type' cannot be null.");
            }

            // The type name is matched ignoring case. The same lookup text is used in the error
            // message when no enum member matches.
            if (!Enum.TryParse(typeProperty.Value.Value<string>(), true, out FilterType filterType))
            {
                throw new NotSupportedException($"Filter-type '{typeProperty.Value.Value<string>()}' is not supported.");
            }

            QueryFilter targetObject = null;
            // Every filter that can be read from Json needs a case here. Any other type ends in
            // the default branch and throws.
            switch (filterType)
            {
                case FilterType.Composite:
                    targetObject = new CompositeQueryFilter();
                    break;
                case FilterType.CreatedBy:
                    targetObject = new CreatedByQueryFilter();
                    break;
                case FilterType.ModifiedBy:
                    targetObject = new ModifiedByQueryFilter();
                    break;
                case FilterType.Definition:
                    targetObject = new DefinitionQueryFilter();
                    break;
                case FilterType.Id:
                    targetObject = new IdQueryFilter();
                    break;
                case FilterType.Identifier:
                    targetObject = new IdentifierQueryFilter();
                    break;
                case FilterType.Property:
                    targetObject = new PropertyQueryFilter();
                    break;
                case FilterType.Relation:
                    targetObject = new RelationQueryFilter();
                    break;
                case FilterType.SecuredAncestors:
                    targetObject = new SecuredAncestorsQueryFilter();
                    break;
                case FilterType.Modules:
                    targetObject = new ModulesQueryFilter();
                    break;
                case FilterType.CreatedOn:
                    targetObject = new CreatedOnQueryFilter();
                    break;
                case FilterType.ModifiedOn:
                    targetObject = new ModifiedOnQueryFilter();
                    break;
                default:
                    throw new NotSupportedException($"Filter of type '{filterType}' is not supported.");
            }

            // Populating the concrete instance lets the Required settings of that subclass's own
            // members be checked against the Json.
            using (var objReader = jObj.CreateReader())
            {
                serializer.Populate(objReader, targetObject);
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
    }
}
