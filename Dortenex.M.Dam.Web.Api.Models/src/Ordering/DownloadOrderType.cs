/*
 * Kind of download order, written and read by StringEnumConverter as "Standard" or "Custom" rather
 * than as numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Dam.Web.Api.Models.Ordering {
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DownloadOrderType {
        [EnumMember(Value = "Standard")]
        Standard = 0,
        [EnumMember(Value = "Custom")]
        Custom
    }
} 
