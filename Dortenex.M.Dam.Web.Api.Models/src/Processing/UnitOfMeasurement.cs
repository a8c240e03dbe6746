/*
 * Lists units of measurement, written to JSON as the short labels in the EnumMember attributes,
 * for example Mm becomes "mm".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UnitOfMeasurement
    {
        [EnumMember(Value = "px")]
        Px,

        /// <summary>
        /// The label's casing is kept exactly, so Dpi is written as "DPI".
        /// </summary>
        [EnumMember(Value = "DPI")]
        Dpi,

        [EnumMember(Value = "cm")]
        Cm,

        [EnumMember(Value = "mm")]
        Mm,

        [EnumMember(Value = "Kbps")]
        Kbps,

        [EnumMember(Value = "Mbps")]
        Mbps
    }
}
