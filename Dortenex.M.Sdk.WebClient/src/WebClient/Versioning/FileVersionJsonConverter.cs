/*
 * Json.NET converter that reads and writes FileVersion values as JSON strings through
 * FileVersion.Parse and ToString.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.WebClient.Versioning
{
    internal class FileVersionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
            => objectType == typeof(FileVersion);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields null. Any other token's value is turned into text and parsed, so
            // a number token reaches Parse as its text form.
            if (reader.TokenType == JsonToken.Null)
                return null;

            return FileVersion.Parse(reader.Value.ToString());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Anything that is not a FileVersion, null included, writes nothing.
            if (!(value is FileVersion fileVersion))
                return;

            JToken.FromObject(fileVersion.ToString()).WriteTo(writer);
        }
    }
}
