/*
 * Deserializes any QueryFilter by reading its "type" discriminator, creating the matching concrete
 * filter and letting the serializer fill it from the same JSON. QueryFilter carries this converter
 * as its attribute, so nested filters such as a NotQueryFilter's Child come back through ReadJson,
 * and a filter tree is built recursively. Writing falls back to the default serializer because
 * CanWrite is false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// INTERNAL CLASS.
    /// Converter for concrete <see cref="QueryFilter" /> classes.
    /// </summary>
    public class QueryFilterConverter : JsonConverter
    {
        /// <inheritdoc />
        public override bool CanWrite => false;

        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            // The converter is usable only through the attribute on QueryFilter, never from a
            // serializer's converter list, which calls CanConvert.
            throw new NotSupportedException("This converter can only be used as an attribute on a property.");
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.ReadFrom(reader);

            // A JSON null or primitive has no child tokens, and neither does an empty object {},
            // so each of these yields a null filter instead of an exception.
            if (!token.HasValues)
            {
                return null;
            }

            var jsonObject = JObject.FromObject(token);

            // The discriminator is looked up by name after the whole object is buffered, so "type"
            // may appear anywhere in the JSON object.
            var filterTypeProperty = jsonObject.Property("type");

            if (filterTypeProperty == null)
            {
                throw new InvalidOperationException("Property 'filter.type' excepted but not found.");
            }

            if (filterTypeProperty.Value == null)
            {
                throw new InvalidOperationException("Property 'filter.type' cannot be null.");
            }

            // Parsing ignores case, so "composite" selects FilterType.Composite. Enum.TryParse
            // also accepts numeric strings, so "99" parses to an undefined value and then throws
            // from the default branch below.
            if (!Enum.TryParse(filterTypeProperty.Value.Value<string>(), true, out FilterType filterType))
            {
                throw new NotSupportedException($"Filter-type '{filterTypeProperty.Value.Value<string>()}' is not supported.");
            }

            QueryFilter filter;

            switch (filterType)
            {
                // Each FilterType member is mapped to its concrete class here; a new member needs
                // its own case, or filters of that type throw from the default branch.
                case FilterType.Composite:
                    filter = new CompositeQueryFilter();
                    break;
                case FilterType.Not:
                    filter = new NotQueryFilter();
                    break;
                case FilterType.CreatedBy:
                    filter = new CreatedByQueryFilter();
                    break;
                case FilterType.ModifiedBy:
                    filter = new ModifiedByQueryFilter();
                    break;
                case FilterType.Definition:
                    filter = new DefinitionQueryFilter();
                    break;
                case FilterType.Id:
                    filter = new IdQueryFilter();
                    break;
                case FilterType.Identifier:
                    filter = new IdentifierQueryFilter();
                    break;
                case FilterType.Property:
                    filter = new PropertyQueryFilter();
                    break;
                case FilterType.Relation:
                    filter = new RelationQueryFilter();
                    break;
                case FilterType.SecuredAncestors:
                    filter = new SecuredAncestorsQueryFilter();
                    break;
                case FilterType.Modules:
                    filter = new ModulesQueryFilter();
                    break;
                case FilterType.CreatedOn:
                    filter = new CreatedOnQueryFilter();
                    break;
                case FilterType.ModifiedOn:
                    filter = new ModifiedOnQueryFilter();
                    break;
                default:
                    throw new NotSupportedException($"Filter of type '{filterType}' is not supported.");
            }

            using (var jsonReader = jsonObject.CreateReader())
            {
                // Populate fills the new instance directly without running this converter again on
                // it, so there is no endless recursion; only nested QueryFilter values re-enter
                // ReadJson.
                serializer.Populate(jsonReader, filter);
            }

            return filter;
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Because CanWrite is false, the serializer does not call this method.
            throw new NotSupportedException();
        }
    }
}
