/*
 * Converts a ProcessingOptionResource to and from a JSON object with a "type" property and a
 * "values" array, where the element type of the array depends on the parameter named by "type".
 * ReadJson reads the type first, parses the array as the matching element type and wraps each
 * element in its value class. WriteJson does the reverse and unwraps each value back to its raw
 * form. Both switches cover the same parameters, so a parameter added to one needs the same case
 * in the other.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Dam.Web.Api.Models.Processing;

namespace Dortenex.M.Dam.Web.Api.Models.Converters {
    public class ProcessingOptionJsonConverter : JsonConverter {
        /// <summary>
        /// Matches only the exact ProcessingOptionResource type, not types derived from it.
        /// </summary>
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(ProcessingOptionResource);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null is returned as null before JObject.Load, which expects an object token.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Loading the whole object lets "type" be read first even if "values" comes before it
            // in the input.
            var jsonObject = JObject.Load(reader);

            var processingParameter = jsonObject["type"].ToObject<ProcessingParameter>();
            var values = new System.Collections.Generic.List<IProcessingParameterValue>();

            var valuesToken = jsonObject["values"];
            // A type with no case here yields a resource with an empty values list.
            switch (processingParameter)
            {
                case ProcessingParameter.ColorProfile:
                    // Each string becomes one ColorProfileValue, so ["a","b"] gives two values in
                    // the same order.
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<string>>()?.Select(s => new ColorProfileValue(s)));
                    break;
                case ProcessingParameter.Dimension:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<Dimension>>()?.Select(d => new DimensionValue(d)));
                    break;
                case ProcessingParameter.Resolution:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<Resolution>>()?.Select(r => new ResolutionValue(r)));
                    break;
                case ProcessingParameter.FileExtension:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<FileExtension>>()?.Select(e => new FileExtensionValue(e)));
                    break;
                case ProcessingParameter.ClippingPath:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<string>>()?.Select(s => new ClippingPathValue(s)));
                    break;
                case ProcessingParameter.ResizeLogic:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<ResizeLogicValues>>()?.Select(rl => new ResizeLogicValue(rl)));
                    break;
                // Width and Height share one case because both carry plain integers in a generic
                // wrapper, e.g. [800] gives one ProcessingParameterValue<int> with Value 800.
                case ProcessingParameter.Width:
                case ProcessingParameter.Height:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<int>>()?.Select(i => new ProcessingParameterValue<int> { Value = i }));
                    break;
                case ProcessingParameter.Cropping:
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<Cropping>>()?.Select(c => new CroppingValue(c)));
                    break;
                case ProcessingParameter.Preset:
                    // Preset names use the generic string wrapper, while ColorProfile and
                    // ClippingPath strings get their own value classes.
                    values.AddRange(valuesToken.ToObject<System.Collections.Generic.List<string>>()?.Select(s => new ProcessingParameterValue<string> { Value = s }));
                    break;
            }

            return new ProcessingOptionResource(processingParameter, values);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The cast throws InvalidCastException for any other type.
            var processingOption = (ProcessingOptionResource)value;

            writer.WriteStartObject();
            writer.WritePropertyName("type");
            // The type goes through the serializer so that its settings and converters decide how
            // the enum is written.
            serializer.Serialize(writer, processingOption.Type);

            // Starting from an empty array means a type with no case is written as "values": [].
            JToken valueToken = new JArray();
            switch (processingOption.Type)
            {
                case ProcessingParameter.ColorProfile:
                    // Values are expected to match the option's type, since the as cast gives null
                    // for any other class and reading Value then throws.
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ColorProfileValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.Dimension:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as DimensionValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.Resolution:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ResolutionValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.FileExtension:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as FileExtensionValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.ClippingPath:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ClippingPathValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.ResizeLogic:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ResizeLogicValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.Width:
                case ProcessingParameter.Height:
                    // Integers are unwrapped to plain numbers, mirroring the shared Width and
                    // Height case in ReadJson.
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ProcessingParameterValue<int>).Select(o => o.Value));
                    break;
                case ProcessingParameter.Cropping:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as CroppingValue).Select(o => o.Value));
                    break;
                case ProcessingParameter.Preset:
                    valueToken = JToken.FromObject(processingOption.Values.Select(o => o as ProcessingParameterValue<string>).Select(o => o.Value));
                    break;
            }
            writer.WritePropertyName("values");
            // The token is already built, so its contents are written as they are.
            serializer.Serialize(writer, valueToken);

            writer.WriteEndObject();
        }
    }
}
