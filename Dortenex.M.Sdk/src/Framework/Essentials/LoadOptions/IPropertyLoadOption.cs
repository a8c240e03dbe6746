using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a load option for property value related objects.
    /// </summary>
    public interface IPropertyLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets the property identifiers to be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "properties", NullValueHandling = NullValueHandling.Ignore)]
        string[] Properties { get; set; }

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns></returns>
        IPropertyLoadOption DeepClone();

        /// <summary>
        /// Determines whether the specified object has the same values as the current object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool DeepEquals(IPropertyLoadOption other);
    }
}
