using Dortenex.M.Framework.Essentials.Json;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Properties are used alongside the inherited LoadOption; null lists are left out of the JSON.
    /// </summary>
    public interface IPropertyLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        string[] Properties { get; set; }

        /// <summary>
        /// Performs a deep clone of this instance.
        /// </summary>
        /// <returns></returns>
        IPropertyLoadOption DeepClone();

        /// <summary>
        /// Compares all properties of this instance with another for equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns></returns>
        bool DeepEquals(IPropertyLoadOption other);
    }
}
