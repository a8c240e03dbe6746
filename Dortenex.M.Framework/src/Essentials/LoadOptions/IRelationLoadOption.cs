using Dortenex.M.Framework.Essentials.Json;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Relations are written as the concrete RelationSpecification array so deserialization can
    /// build them.
    /// </summary>
    public interface IRelationLoadOption : ILoadOption
    {
        /// <summary>
        /// Gets or sets the relations.
        /// </summary>
        /// <value>
        /// The relations.
        /// </value>
        [JsonProperty("relations", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(ConcreteTypeConverter<RelationSpecification[]>))]
        IRelationSpecification[] Relations { get; set; }

        /// <summary>
        /// Performs a deep clone of this instance.
        /// </summary>
        /// <returns></returns>
        IRelationLoadOption DeepClone();

        /// <summary>
        /// Compares all properties of this instance with another for equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns></returns>
        bool DeepEquals(IRelationLoadOption other);
    }
}
