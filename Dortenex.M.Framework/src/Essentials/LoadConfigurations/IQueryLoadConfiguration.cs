using Dortenex.M.Framework.Essentials.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Framework.Utilities;
using Newtonsoft.Json;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Read-only contract; unlike the entity configuration, it has no setters, builder, clone or
    /// equality members.
    /// </summary>
    public interface IQueryLoadConfiguration
    {
        /// <summary>
        /// Gets a value indicating whether the query should load its entities.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the query should load its entities; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("load_entities")]
        bool LoadEntities { get; }

        /// <summary>
        /// Gets the culture load option.
        /// </summary>
        /// <value>
        /// The culture load option.
        /// </value>
        [JsonProperty("culture_option"), JsonConverter(typeof(ConcreteTypeConverter<CultureLoadOption>))]
        ICultureLoadOption CultureLoadOption { get; }

        /// <summary>
        /// Gets the property load option.
        /// </summary>
        /// <value>
        /// The property load option.
        /// </value>
        [JsonProperty("property_option"), JsonConverter(typeof(ConcreteTypeConverter<PropertyLoadOption>))]
        IPropertyLoadOption PropertyLoadOption { get; }

        /// <summary>
        /// Gets the relation load option.
        /// </summary>
        /// <value>
        /// The relation load option.
        /// </value>
        [JsonProperty("relation_option"), JsonConverter(typeof(ConcreteTypeConverter<RelationLoadOption>))]
        IRelationLoadOption RelationLoadOption { get; }
        
    }
}
