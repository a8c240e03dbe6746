using Newtonsoft.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Represents the load configuration for defining exactly which entity values to load when querying.
    /// </summary>
    public interface IQueryLoadConfiguration
    {
        /// <summary>
        /// Gets whether to load the complete entity, including property values.
        /// </summary>
        [JsonProperty(PropertyName = "load_entities")]
        bool LoadEntities { get; }

        /// <summary>
        /// Gets the load configuration for the culture objects in the entity objects.
        /// </summary>
        [JsonProperty(PropertyName = "culture_option")]
        ICultureLoadOption CultureLoadOption { get; }

        /// <summary>
        /// Gets the load configuration for the property values in the entity objects.
        /// </summary>
        [JsonProperty(PropertyName = "property_option")]
        IPropertyLoadOption PropertyLoadOption { get; }

        /// <summary>
        /// Gets the load configuration for the relation objects in the entity objects.
        /// </summary>
        [JsonProperty(PropertyName = "relation_option")]
        IRelationLoadOption RelationLoadOption { get; }
    }
}
