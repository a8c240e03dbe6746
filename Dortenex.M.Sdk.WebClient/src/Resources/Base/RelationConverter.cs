/*
 * Reads a relation value that can take two shapes, for use where it is set explicitly, as on
 * EntityResource.Relations.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class RelationConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => serializer.Serialize(writer, value);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);

            using (var jReader = jObject.CreateReader())
            {
                // The "href" key picks the shape: if present the object is a Link, otherwise a
                // RelationResource. The JObject is read twice, once to check the key and once to
                // deserialize.
                return jObject["href"] != null ? serializer.Deserialize<Link>(jReader) : (object)serializer.Deserialize<RelationResource>(jReader);
            }
        }

        /// <summary>
        /// Converters named in attributes are applied without asking CanConvert. Throwing here
        /// keeps this converter out of serializer-wide converter lists.
        /// </summary>
        public override bool CanConvert(Type objectType) => throw new NotSupportedException("Always use this converter attribute explicitly on a property or class.");
    }
}
