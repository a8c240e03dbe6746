/*
 * Reads a relation property that may hold either a plain link or a full relation resource, and
 * picks between them by whether the object has an href key.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models.Converters
{
    public class RelationConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var item = JObject.Load(reader);
            // The object is buffered first so the key can be checked before the target type is
            // chosen.
            using var rdr = item.CreateReader();
            if (item["href"] != null)
            {
                return serializer.Deserialize<Link>(rdr);
            }

            return serializer.Deserialize<RelationResource>(rdr);
        }

        public override bool CanConvert(Type objectType)
        {
            // Throwing keeps this converter out of the serializer's general converter list, since
            // converters applied by attribute are used without calling CanConvert.
            throw new NotSupportedException("Always use this converter attribute explicitly on a property or class.");
        }
    }
}
