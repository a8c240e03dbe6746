using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a specification which relation type to load.
    /// </summary>
    public interface IRelationSpecification
    {
        /// <summary>
        /// Gets the relation type name to load.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        string Name { get; }

        /// <summary>
        /// Gets the relation role to load.
        /// </summary>
        [JsonProperty(PropertyName = "role", NullValueHandling = NullValueHandling.Ignore)]
        RelationRole? Role { get; }

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns></returns>
        IRelationSpecification DeepClone();
    }
}
