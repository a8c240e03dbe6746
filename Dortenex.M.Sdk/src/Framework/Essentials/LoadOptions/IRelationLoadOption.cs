using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a load option for relation value related objects.
    /// </summary>
    public interface IRelationLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets the relations to be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "relations", NullValueHandling = NullValueHandling.Ignore)]
        IRelationSpecification[] Relations { get; set; }

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns></returns>
        IRelationLoadOption DeepClone();

        /// <summary>
        /// Determines whether the specified object has the same values as the current object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool DeepEquals(IRelationLoadOption other);
    }
}
