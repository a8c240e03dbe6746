using Newtonsoft.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Represents the load configuration for defining exactly which entity values to load with an action.
    /// </summary>
    public interface IEntityLoadConfiguration
    {
        /// <summary>
        /// Gets or sets the culture load option.
        /// </summary>
        [JsonProperty(PropertyName = "culture_option")]
        ICultureLoadOption CultureLoadOption { get; set; }

        /// <summary>
        /// Gets or sets the property load option.
        /// </summary>
        [JsonProperty(PropertyName = "property_option")]
        IPropertyLoadOption PropertyLoadOption { get; set; }

        /// <summary>
        /// Gets or sets the relation load option.
        /// </summary>
        [JsonProperty(PropertyName = "relation_option")]
        IRelationLoadOption RelationLoadOption { get; set; }

        /// <summary>
        /// Retrieves a <see cref="IEntityLoadConfigurationBuilder"/> for a new and finished <see cref="IEntityLoadConfiguration"/> instance.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder Builder();

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfiguration DeepClone();

        /// <summary>
        /// Determines whether the specified object has the same values as the current object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool DeepEquals(IEntityLoadConfiguration other);
    }
}
