using Dortenex.M.Framework.Essentials.Json;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Identifies a relation by name, optionally narrowed to one side by role.
    /// </summary>
    public interface IRelationSpecification
    {
        /// <summary>
        /// Gets the name of the relation.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [JsonProperty("name")]
        string Name { get; }

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        [JsonProperty("role", NullValueHandling = NullValueHandling.Ignore)]
        RelationRole? Role { get; }

        /// <summary>
        /// Performs a deep clone of this instance.
        /// </summary>
        /// <returns></returns>
        IRelationSpecification DeepClone();
    }
}
