using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a base for a load option.
    /// </summary>
    public interface ILoadOption
    {
        /// <summary>
        /// Gets the specific option does the ILoadOption represent.
        /// </summary>
        [JsonProperty(PropertyName = "load_option")]
        LoadOption LoadOption { get; set; }
    }
}
