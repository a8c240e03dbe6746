using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Serialised by name, so "Flat" and "Hierarchical" appear as strings rather than numbers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DataSourceType
    {
        /// <summary>
        /// The flat source type.
        /// </summary>
        Flat,

        /// <summary>
        /// The hierarchical source type.
        /// </summary>
        Hierarchical
    }
}
