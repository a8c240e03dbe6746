using Dortenex.M.Framework.Essentials.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Framework.Utilities;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Options are serialized as interfaces and deserialized into the concrete option classes named
    /// by their converters.
    /// </summary>
    public interface IEntityLoadConfiguration
    {
        /// <summary>
        /// Gets or sets the culture load option.
        /// </summary>
        /// <value>
        /// The culture load option.
        /// </value>
        [JsonProperty("culture_option"), JsonConverter(typeof(ConcreteTypeConverter<CultureLoadOption>))]
        ICultureLoadOption CultureLoadOption { get; set; }

        /// <summary>
        /// Gets or sets the property load option.
        /// </summary>
        /// <value>
        /// The property load option.
        /// </value>
        [JsonProperty("property_option"), JsonConverter(typeof(ConcreteTypeConverter<PropertyLoadOption>))]
        IPropertyLoadOption PropertyLoadOption { get; set; }
        
        /// <summary>
        /// Gets or sets the relation load option.
        /// </summary>
        /// <value>
        /// The relation load option.
        /// </value>
        [JsonProperty("relation_option"), JsonConverter(typeof(ConcreteTypeConverter<RelationLoadOption>))]
        IRelationLoadOption RelationLoadOption { get; set; }

        /// <summary>
        /// Entry point of the fluent interface.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder Builder();

        /// <summary>
        /// Performs a deep clone of this instance.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfiguration DeepClone();

        /// <summary>
        /// Compares all properties of this instance with another for equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns></returns>
        bool DeepEquals(IEntityLoadConfiguration other);
    }
}
