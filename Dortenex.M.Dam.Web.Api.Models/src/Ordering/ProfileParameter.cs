/*
 * Profile parameters exchanged as camelCase strings, because StringEnumConverter uses the
 * EnumMember values for both reading and writing.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Dam.Web.Api.Models.Ordering {
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProfileParameter
    {
        /// <summary>
        /// FileExtension is implicitly 0, so it is the default for an unset field.
        /// </summary>
        [EnumMember(Value ="fileExtension")]
        FileExtension,
        [EnumMember(Value = "colorSpace")]
        ColorSpace,
        [EnumMember(Value = "resolution")]
        Resolution,
        /// <summary>
        /// The explicit 4 leaves 3 unused: FileExtension 0, ColorSpace 1, Resolution 2, then
        /// Bitrate 4, AspectRatio 5, and so on up to Filename 15.
        /// </summary>
        [EnumMember(Value = "bitrate")]
        Bitrate = 4,
        [EnumMember(Value = "aspectRatio")]
        AspectRatio,
        [EnumMember(Value = "dimension")]
        Dimension,
        [EnumMember(Value = "colorProfile")]
        ColorProfile,
        [EnumMember(Value = "clippingPath")]
        ClippingPath,
        [EnumMember(Value = "resizeLogic")]
        ResizeLogic,
        [EnumMember(Value = "width")]
        Width,
        [EnumMember(Value = "height")]
        Height,
        [EnumMember(Value = "simple")]
        Simple,
        [EnumMember(Value = "cropAndResize")]
        CropAndResize,
        [EnumMember(Value = "outputDimensions")]
        OutputDimensions,
        [EnumMember(Value = "filename")]
        Filename
    }
}
