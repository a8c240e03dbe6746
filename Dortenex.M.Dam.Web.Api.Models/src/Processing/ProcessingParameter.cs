/*
 * Defines the keys for processing parameters exchanged with the API. Newtonsoft.Json writes each
 * key as the camel-case string in its EnumMember attribute, not as a number or as the member name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProcessingParameter
    {
        [EnumMember(Value = "fileExtension")]
        FileExtension,

        [EnumMember(Value = "colorSpace")]
        ColorSpace,

        [EnumMember(Value = "resolution")]
        Resolution,

        /// <summary>
        /// The explicit value skips 3, so Resolution is 2 and the members from Bitrate onward run
        /// from 4 to 15, for example Preset is 15.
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

        [EnumMember(Value = "filename")]
        Filename,

        [EnumMember(Value = "cropping")]
        Cropping,

        [EnumMember(Value = "preset")]
        Preset
    }
}
