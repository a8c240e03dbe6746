using Dortenex.M.Framework.Essentials.Json;
using Newtonsoft.Json;
using System.Globalization;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Cultures are used alongside the inherited LoadOption; null cultures are left out of the
    /// JSON.
    /// </summary>
    public interface ICultureLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets or sets the cultures.
        /// </summary>
        /// <value>
        /// The cultures.
        /// </value>
        [JsonProperty("cultures", NullValueHandling = NullValueHandling.Ignore)]
        CultureInfo[] Cultures { get; set; }

        /// <summary>
        /// Performs a deep clone of this instance.
        /// </summary>
        /// <returns></returns>
        ICultureLoadOption DeepClone();

        /// <summary>
        /// Compares all properties of this instance with another for equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns></returns>
        bool DeepEquals(ICultureLoadOption other);
    }
}
