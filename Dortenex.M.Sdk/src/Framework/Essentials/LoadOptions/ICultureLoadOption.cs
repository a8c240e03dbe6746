using System.Globalization;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a load option for <see cref="CultureInfo"/> related objects.
    /// </summary>
    public interface ICultureLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets the cultures to be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "cultures", NullValueHandling = NullValueHandling.Ignore)]
        CultureInfo[] Cultures { get; set; }

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns></returns>
        ICultureLoadOption DeepClone();

        /// <summary>
        /// Determines whether the specified object has the same values as the current object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool DeepEquals(ICultureLoadOption other);
    }
}
