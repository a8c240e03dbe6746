/*
 * Converts conversion parameter resources to and from a JSON object with a "type" field and a
 * "value" field, where "type" decides how "value" is read or written. ReadJson loads the whole
 * object, reads the parameter kind first and then builds the typed value wrapper that matches it.
 * WriteJson does the reverse: it casts the stored value to the wrapper its kind implies and writes
 * only the wrapped value. Both methods switch over the same parameter kinds, so a kind added to
 * one switch must also be added to the other for the two directions to agree.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Converters
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Linq;
    using Processing;

    /// <summary>
    /// Matches only the exact ConversionParameterResource type, because CanConvert compares types
    /// with equality, so derived types are not handled.
    /// </summary>
    public class ConversionParameterJsonConverter : JsonConverter
    {
        /// <inheritdoc />
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Ordering.ConversionParameterResource);
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null token yields a null resource rather than an object.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JObject.Load(reader);

            // The kind is read before the value because it decides how "value" is deserialized; it
            // uses the default token conversion, not the caller's serializer.
            var type = jObject["type"].ToObject<ProcessingParameter>();
            IProcessingParameterValue value = null;

            // A fresh serializer with a StringEnumConverter is built on each call and is applied
            // only to the FileExtension and ResizeLogic values below.
            var stringEnumSerializer = new JsonSerializer();
            stringEnumSerializer.Converters.Add(new StringEnumConverter());

            var jToken = jObject["value"];
            // A kind with no case here leaves value null, so the resource is still created, just
            // with a null value.
            switch (type)
            {
                case ProcessingParameter.ColorProfile:
                    value = new ColorProfileValue(jToken.ToObject<string>());
                    break;

                case ProcessingParameter.Dimension:
                    value = new DimensionValue(jToken.ToObject<Dimension>());
                    break;

                case ProcessingParameter.Resolution:
                    value = new ResolutionValue(jToken.ToObject<Resolution>());
                    break;

                case ProcessingParameter.FileExtension:
                    value = new FileExtensionValue(jToken.ToObject<FileExtension>(stringEnumSerializer));
                    break;

                case ProcessingParameter.ClippingPath:
                    value = new ClippingPathValue(jToken.ToObject<string>());
                    break;

                case ProcessingParameter.ResizeLogic:
                    value = new ResizeLogicValue(jToken.ToObject<ResizeLogicValues>(stringEnumSerializer));
                    break;

                case ProcessingParameter.Cropping:
                    value = new CroppingValue(jToken.ToObject<Cropping>());
                    break;

                // Width and Height share one integer wrapper, and only the resource's type tells
                // them apart; a Width entry whose value is 300 becomes a
                // ProcessingParameterValue<int> with Value 300.
                case ProcessingParameter.Width:
                case ProcessingParameter.Height:
                    value = new ProcessingParameterValue<int>
                            {
                                Value = jToken.ToObject<int>()
                            };
                    break;

                case ProcessingParameter.Preset:
                    value = new ProcessingParameterValue<string>
                            {
                                Value = jToken.ToObject<string>()
                            };
                    break;

                case ProcessingParameter.Filename:
                    value = new ProcessingParameterValue<string>
                            {
                                Value = jToken.ToObject<string>()
                            };
                    break;
            }

            return new Ordering.ConversionParameterResource(type, value);
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The cast relies on CanConvert having limited value to this resource type.
            var resource = (Ordering.ConversionParameterResource) value;
            writer.WriteStartObject();

            writer.WritePropertyName("type");
            // The kind is written with the caller's serializer, so whether it appears as a name or
            // a number depends on that serializer's converters.
            serializer.Serialize(writer, resource.Type);
            writer.WritePropertyName("value");

            // Each cast expects the wrapper that ReadJson creates for the same kind; a value of
            // any other runtime type throws InvalidCastException here.
            switch (resource.Type)
            {
                case ProcessingParameter.ColorProfile:
                    serializer.Serialize(writer, ((ColorProfileValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Dimension:
                    serializer.Serialize(writer, ((DimensionValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Resolution:
                    serializer.Serialize(writer, ((ResolutionValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.FileExtension:
                    serializer.Serialize(writer, ((FileExtensionValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.ClippingPath:
                    serializer.Serialize(writer, ((ClippingPathValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.ResizeLogic:
                    serializer.Serialize(writer, ((ResizeLogicValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Cropping:
                    serializer.Serialize(writer, ((CroppingValue) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Width:
                case ProcessingParameter.Height:
                    // Both Width and Height are written as a bare integer.
                    serializer.Serialize(writer, ((ProcessingParameterValue<int>) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Preset:
                    serializer.Serialize(writer, ((ProcessingParameterValue<string>) (object) resource.Value).Value);
                    break;

                case ProcessingParameter.Filename:
                    serializer.Serialize(writer, ((ProcessingParameterValue<string>) (object) resource.Value).Value);
                    break;

                default:
                    // Kinds without a case still produce a complete object, with "value" written
                    // as JSON null.
                    serializer.Serialize(writer, null);
                    break;
            }

            writer.WriteEndObject();
        }
    }
}
