/*
 * Writes RequestResource with fixed property names in a fixed order, and reads it by loading the
 * JSON object and populating a fresh instance. Reading leaves the member mapping to the
 * serializer's attributes. Writing emits exactly four properties, each through
 * serializer.Serialize, so converters registered for the member types still apply.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Converters
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Ordering;

    /// <summary>
    /// Reads and writes RequestResource member by member; the conversions go through their own
    /// converter.
    /// </summary>
    public class RequestJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(RequestResource);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives a null request instead of an empty one. It also keeps JObject.Load
            // from failing on a token that is not an object.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Populate fills the members without coming back to this converter.
            var request = new RequestResource();
            serializer.Populate(JObject.Load(reader).CreateReader(), request);

            return request;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var request = (RequestResource)value;

            // A null member is still written under its name, as JSON null, because each Serialize
            // call writes a value even when it receives null.
            writer.WriteStartObject();
            writer.WritePropertyName("renditions");
            serializer.Serialize(writer, request.Renditions);
            writer.WritePropertyName("conversions");
            serializer.Serialize(writer, request.Conversions);
            writer.WritePropertyName("user_rendition_configuration");
            serializer.Serialize(writer, request.UserRenditionConfiguration);
            writer.WritePropertyName("presets");
            serializer.Serialize(writer, request.Presets);
            writer.WriteEndObject();
        }
    }
}
