/*
 * Json.NET converter that stores a FileVersion as its ToString text and reads it back through
 * FileVersion.Parse, with JSON null mapping to a null value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Framework.Essentials.Versioning
{
    public class FileVersionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(FileVersion);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // The token's value is turned into text before parsing, so a numeric token is parsed
            // from its string form as well.
            return FileVersion.Parse(reader.Value.ToString());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (!(value is FileVersion fileVersion))
            {
                // Any value that is not a FileVersion writes nothing at all.
                return;
            }

            JToken.FromObject(fileVersion.ToString())
                .WriteTo(writer);
        }
    }
}
