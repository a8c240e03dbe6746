using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Linq;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <inheritdoc />
    public class EntityLoadConfiguration : IEntityLoadConfiguration
    {
        /// <summary>
        /// Creates a new minimal load configuration that results in minimal entities.
        /// All cultures, properties and relations are skipped.
        /// </summary>
        public static IEntityLoadConfiguration Minimal => new EntityLoadConfiguration(LoadOptions.CultureLoadOption.None, LoadOptions.PropertyLoadOption.None, LoadOptions.RelationLoadOption.None);

        /// <summary>
        /// Creates a new default load configuration that results in lite entities.
        /// The default culture, all properties are loaded.
        /// </summary>
        public static IEntityLoadConfiguration Default => new EntityLoadConfiguration(LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.None);

        /// <summary>
        /// Creates a new default load configuration that results in loading entities.
        /// The default culture, all properties and all relations are loaded.
        /// </summary>
        public static IEntityLoadConfiguration DefaultCultureFull => new EntityLoadConfiguration(LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);

        /// <summary>
        /// Creates a new full load configuration that results in loading entities.
        /// All cultures, properties and relations are loaded.
        /// </summary>
        public static IEntityLoadConfiguration Full => new EntityLoadConfiguration(LoadOptions.CultureLoadOption.All, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);

        ///<inheritdoc/>
        public ICultureLoadOption CultureLoadOption { get; set; }

        ///<inheritdoc/>
        public IPropertyLoadOption PropertyLoadOption { get; set; }

        ///<inheritdoc/>
        public IRelationLoadOption RelationLoadOption { get; set; }

        /// <inheritdoc />
        public EntityLoadConfiguration()
        {
        }

        /// <inheritdoc />
        public EntityLoadConfiguration(ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption) : this()
        {
            this.CultureLoadOption = cultureOption;
            this.PropertyLoadOption = propertyOption;
            this.RelationLoadOption = relationOption;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder Builder()
        {
            return new EntityLoadConfigurationBuilder(this);
        }

        /// <summary>
        /// Deep clone.
        /// </summary>
        /// <returns>Returns a deep clone of the current instance.</returns>
        public IEntityLoadConfiguration DeepClone()
        {
            // Null options stay null in the clone, and each set option is cloned through its own
            // DeepClone.
            return new EntityLoadConfiguration(
                CultureLoadOption?.DeepClone(),
                PropertyLoadOption?.DeepClone(),
                RelationLoadOption?.DeepClone());
        }

        /// <summary>
        /// Deeply compares this EntityLoadConfiguration instance with another for value-based equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>Returns a value indicating whether this EntityLoadConfiguration instance is equal to the other one.</returns>
        public bool DeepEquals(IEntityLoadConfiguration other)
        {
            // A null other is never equal, even to a configuration whose three options are all
            // null.
            if (other == null)
                return false;

            // Each option must be null on both sides or set on both sides; otherwise the pair is
            // unequal before any DeepEquals call is made.
            if ((CultureLoadOption == null && other.CultureLoadOption != null) ||
                (CultureLoadOption != null && other.CultureLoadOption == null))
                return false;

            if ((PropertyLoadOption == null && other.PropertyLoadOption != null) ||
                (PropertyLoadOption != null && other.PropertyLoadOption == null))
                return false;

            if ((RelationLoadOption == null && other.RelationLoadOption != null) ||
                (RelationLoadOption != null && other.RelationLoadOption == null))
                return false;

            // The earlier checks guarantee that when the left side is non-null the right side is
            // too, so each DeepEquals receives a non-null argument.
            return
                (CultureLoadOption == null && other.CultureLoadOption == null || CultureLoadOption.DeepEquals(other.CultureLoadOption)) &&
                (PropertyLoadOption == null && other.PropertyLoadOption == null || PropertyLoadOption.DeepEquals(other.PropertyLoadOption)) &&
                (RelationLoadOption == null && other.RelationLoadOption == null || RelationLoadOption.DeepEquals(other.RelationLoadOption));
        }
    }
}
