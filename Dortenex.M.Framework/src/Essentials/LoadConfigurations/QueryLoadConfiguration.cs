using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <inheritdoc />
    public class QueryLoadConfiguration : IQueryLoadConfiguration
    {
        /// <summary>
        /// The presets are built once and shared by every caller, so setting a property on one of
        /// them changes it for all later users.
        /// </summary>
        static QueryLoadConfiguration()
        {
            // Ids differs from Minimal only in LoadEntities being false, so only matching IDs are
            // returned.
            Ids = new QueryLoadConfiguration(false, LoadOptions.CultureLoadOption.None, LoadOptions.PropertyLoadOption.None, LoadOptions.RelationLoadOption.None);
            Minimal = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.None, LoadOptions.PropertyLoadOption.None, LoadOptions.RelationLoadOption.None);
            Default = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.None);
            DefaultCultureFull = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);
            Full = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.All, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);
        }

        /// <summary>
        /// "Only load the matching IDs."
        /// </summary>
        public static IQueryLoadConfiguration Ids { get; }

        /// <summary>
        /// "Load all entities, but exclude all cultures, properties and relations."
        /// </summary>
        public static IQueryLoadConfiguration Minimal { get; }

        /// <summary>
        /// "Load all entities with all properties of the default culture."
        /// </summary>
        public static IQueryLoadConfiguration Default { get; }

        /// <summary>
        /// "Load all entities with all properties of the default culture and all relations."
        /// </summary>
        public static IQueryLoadConfiguration DefaultCultureFull { get; }

        /// <summary>
        /// "Load all entities with all cultures, properties and relations."
        /// </summary>
        public static IQueryLoadConfiguration Full { get; }

        ///<inheritdoc/>
        public bool LoadEntities { get; set; }

        ///<inheritdoc/>
        public ICultureLoadOption CultureLoadOption { get; set; }

        ///<inheritdoc/>
        public IPropertyLoadOption PropertyLoadOption { get; set; }

        ///<inheritdoc/>
        public IRelationLoadOption RelationLoadOption { get; set; }

        /// <inheritdoc />
        public QueryLoadConfiguration() { }
        
        /// <inheritdoc />
        ///<param name="loadEntities">Whether or not entities should be created.</param>
        public QueryLoadConfiguration(bool loadEntities, ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption) : this()
        {
            LoadEntities = loadEntities;
            CultureLoadOption = cultureOption;
            PropertyLoadOption = propertyOption;
            RelationLoadOption = relationOption;
        }

        /// <inheritdoc />
        public QueryLoadConfiguration(ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption) : this(true, cultureOption, propertyOption, relationOption) { }

        /// <inheritdoc />
        public QueryLoadConfiguration(IQueryLoadConfiguration configuration)
        {
            Guard.NotNull(nameof(configuration), configuration);

            LoadEntities = configuration.LoadEntities;
            // The options are copied by reference, not cloned, so this copy and the source share
            // the same option objects.
            CultureLoadOption = configuration.CultureLoadOption;
            PropertyLoadOption = configuration.PropertyLoadOption;
            RelationLoadOption = configuration.RelationLoadOption;
        }
    }
}
