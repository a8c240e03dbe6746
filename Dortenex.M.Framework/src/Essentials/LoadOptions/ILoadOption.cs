using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Contains a setting to load all, none or a user defined set.
    /// </summary>
    public interface ILoadOption
    {
        /// <summary>
        /// Gets or sets the load option.
        /// </summary>
        /// <value>
        /// The load option.
        /// </value>
        [JsonProperty("load_option")]
        LoadOption LoadOption { get; set; }
    }

    /// <summary>
    /// JSON names and order of the values matter, since the enum is serialized without a string
    /// converter.
    /// </summary>
    public enum LoadOption
    {
        /// <summary>
        /// With no converter the value is serialized as its number, so reordering changes the
        /// stored data.
        /// </summary>
        None,
        Default,
        Custom,
        All
    }
}
