using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Describes a configuration for loading entities from persistence.
    /// </summary>
    public class QueryLoadConfiguration : IQueryLoadConfiguration
    {
        /// <summary>
        /// No entities.
        /// </summary>
        public static IQueryLoadConfiguration Ids { get; }

        /// <summary>
        /// All entities regardless of culture, with no properties nor relations.
        /// </summary>
        public static IQueryLoadConfiguration Minimal { get; }

        /// <summary>
        /// All entities, with all properties in default culture and no relations.
        /// </summary>
        public static IQueryLoadConfiguration Default { get; }

        /// <summary>
        /// All entities, with all properties in default culture and all relations.
        /// </summary>
        public static IQueryLoadConfiguration DefaultCultureFull { get; }

        /// <summary>
        /// All entities, with all properties in all cultures and all relations.
        /// </summary>
        public static IQueryLoadConfiguration Full { get; }

        /// <inheritdoc />
        public bool LoadEntities { get; set; }
        
        /// <inheritdoc />
        public ICultureLoadOption CultureLoadOption { get; set; }

        /// <inheritdoc />
        public IPropertyLoadOption PropertyLoadOption { get; set; }

        /// <inheritdoc />
        public IRelationLoadOption RelationLoadOption { get; set; }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static QueryLoadConfiguration()
        {
            // These instances are shared by every caller, and their properties have public
            // setters.
            Ids = new QueryLoadConfiguration(false, LoadOptions.CultureLoadOption.None, LoadOptions.PropertyLoadOption.None, LoadOptions.RelationLoadOption.None);
            Minimal = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.None, LoadOptions.PropertyLoadOption.None, LoadOptions.RelationLoadOption.None);
            Default = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.None);
            DefaultCultureFull = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.Default, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);
            Full = new QueryLoadConfiguration(true, LoadOptions.CultureLoadOption.All, LoadOptions.PropertyLoadOption.All, LoadOptions.RelationLoadOption.All);
        }

        /// <summary>
        /// Create a new configuration.
        /// </summary>
        public QueryLoadConfiguration()
        {
        }

        /// <summary>
        /// Create a new configuration.
        /// </summary>
        /// <param name="loadEntities"></param>
        /// <param name="cultureOption"></param>
        /// <param name="propertyOption"></param>
        /// <param name="relationOption"></param>
        public QueryLoadConfiguration(bool loadEntities, ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption)
        {
            LoadEntities = loadEntities;
            CultureLoadOption = cultureOption;
            PropertyLoadOption = propertyOption;
            RelationLoadOption = relationOption;
        }

        /// <summary>
        /// Create a new configuration (returning load entities = true)
        /// </summary>
        /// <param name="cultureOption"></param>
        /// <param name="propertyOption"></param>
        /// <param name="relationOption"></param>
        public QueryLoadConfiguration(ICultureLoadOption cultureOption, IPropertyLoadOption propertyOption, IRelationLoadOption relationOption) :
            this(true, cultureOption, propertyOption, relationOption)
        {
        }

        /// <summary>
        /// Describes a configuration for loading entities from persistence.
        /// </summary>
        /// <param name="configuration"></param>
        public QueryLoadConfiguration(IQueryLoadConfiguration configuration)
        {
            // The load options are copied by reference, so this copy shares them with the source
            // configuration.
            SdkGuard.NotNull(nameof(configuration), configuration);
            LoadEntities = configuration.LoadEntities;
            CultureLoadOption = configuration.CultureLoadOption;
            PropertyLoadOption = configuration.PropertyLoadOption;
            RelationLoadOption = configuration.RelationLoadOption;
        }
    }
}
