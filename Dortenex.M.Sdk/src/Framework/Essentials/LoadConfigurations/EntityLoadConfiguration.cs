/*
 * Bundles three load options, for cultures, properties and relations, into one configuration and
 * offers ready-made presets for common combinations. Each option may be null; the constructor
 * stores the given references without copying them. DeepClone rebuilds the configuration from each
 * option's own DeepClone. DeepEquals first checks that both sides have the same options present,
 * then asks each present option to compare itself. Builder hands this configuration to
 * EntityLoadConfigurationBuilder for further editing.
 */
using System.Linq;

using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Offers comprehensive load instructions.
    /// </summary>
    public class EntityLoadConfiguration : IEntityLoadConfiguration
    {
        /// <summary>
        /// Every preset getter constructs a new instance on each access, so a caller can change the
        /// returned object without altering what later reads of the preset return.
        /// </summary>
        public static IEntityLoadConfiguration Minimal => new EntityLoadConfiguration(
                                                                LoadOptions.CultureLoadOption.None, 
                                                                LoadOptions.PropertyLoadOption.None, 
                                                                LoadOptions.RelationLoadOption.None);
        public static IEntityLoadConfiguration Default => new EntityLoadConfiguration(
                                                                LoadOptions.CultureLoadOption.Default, 
                                                                LoadOptions.PropertyLoadOption.All, 
                                                                LoadOptions.RelationLoadOption.None);
        /// <summary>
        /// Unlike Default, this preset also loads all relations, but it still loads only the
        /// default culture.
        /// </summary>
        public static IEntityLoadConfiguration DefaultCultureFull => new EntityLoadConfiguration(
                                                                LoadOptions.CultureLoadOption.Default, 
                                                                LoadOptions.PropertyLoadOption.All, 
                                                                LoadOptions.RelationLoadOption.All);

        /// <summary>
        /// Differs from DefaultCultureFull only in loading all cultures instead of the default one.
        /// </summary>
        public static IEntityLoadConfiguration Full => new EntityLoadConfiguration(
                                                                LoadOptions.CultureLoadOption.All, 
                                                                LoadOptions.PropertyLoadOption.All, 
                                                                LoadOptions.RelationLoadOption.All);

        /// <summary>
        /// Gets or sets the culture load option.
        /// </summary>
        public ICultureLoadOption CultureLoadOption { get; set; }

        /// <summary>
        /// Gets or sets the property load option.
        /// </summary>
        public IPropertyLoadOption PropertyLoadOption { get; set; }

        /// <summary>
        /// Gets or sets the relation load option.
        /// </summary>
        public IRelationLoadOption RelationLoadOption { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="EntityLoadConfiguration"/>.
        /// </summary>
        public EntityLoadConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="EntityLoadConfiguration"/>.
        /// </summary>
        /// <param name="cultureOption">The culture load option.</param>
        /// <param name="propertyOption">The property load option.</param>
        /// <param name="relationOption">The relation load option.</param>
        public EntityLoadConfiguration(ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption)
        {
            // Null options are accepted here; DeepClone and DeepEquals both handle them.
            this.CultureLoadOption = cultureOption;
            this.PropertyLoadOption = propertyOption;
            this.RelationLoadOption = relationOption;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder Builder()
        {
            // This instance itself is passed, not a clone.
            return new EntityLoadConfigurationBuilder(this);
        }

        /// <inheritdoc />
        public IEntityLoadConfiguration DeepClone()
        {
            // The null-conditional calls keep absent options null in the copy, while present ones
            // are copied through their own DeepClone; for example, CultureLoadOption copies its
            // Cultures array into a new array.
            return new EntityLoadConfiguration
            (
                CultureLoadOption?.DeepClone(), 
                PropertyLoadOption?.DeepClone(), 
                RelationLoadOption?.DeepClone()
            );
        }

        /// <inheritdoc />
        public bool DeepEquals(IEntityLoadConfiguration other)
        {
            if (other == null)
            {
                return false;
            }

            // The three presence checks guarantee that, past this point, each option is either
            // null on both sides or non-null on both.
            if ((this.CultureLoadOption == null && other.CultureLoadOption != null) ||
                (this.CultureLoadOption != null && other.CultureLoadOption == null))
            {
                return false;
            }

            if ((this.PropertyLoadOption == null && other.PropertyLoadOption != null) ||
                (this.PropertyLoadOption != null && other.PropertyLoadOption == null))
            {
                return false;
            }

            if ((this.RelationLoadOption == null && other.RelationLoadOption != null) ||
                (this.RelationLoadOption != null && other.RelationLoadOption == null))
            {
                return false;
            }

            // When both are null the short-circuit yields true; otherwise this side is known to be
            // non-null, so calling DeepEquals on it cannot throw.
            var cultureEqual = (this.CultureLoadOption == null && other.CultureLoadOption == null) ||
                this.CultureLoadOption.DeepEquals(other.CultureLoadOption);

            var propertyEqual = (this.PropertyLoadOption == null && other.PropertyLoadOption == null) ||
                this.PropertyLoadOption.DeepEquals(other.PropertyLoadOption);

            var relationEqual = (this.RelationLoadOption == null && other.RelationLoadOption == null) ||
                this.RelationLoadOption.DeepEquals(other.RelationLoadOption);

            // All three must match; for example, Default compared with DefaultCultureFull returns
            // false, because their relation options carry None and All, and
            // RelationLoadOption.DeepEquals rejects differing LoadOption values.
            return cultureEqual && propertyEqual && relationEqual;
        }
    }
}
