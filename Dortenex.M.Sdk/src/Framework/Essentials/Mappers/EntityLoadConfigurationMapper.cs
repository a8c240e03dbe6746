using Dortenex.M.Framework.Essentials.LoadConfigurations;

namespace Dortenex.M.Framework.Essentials.Mappers
{
    /// <summary>
    /// Conversion methods for converting between <see cref="IEntityLoadConfiguration"/> instances and
    /// other load configuration implementations.
    /// </summary>
    public static class EntityLoadConfigurationMapper
    {
        /// <summary>
        /// Converts a <see cref="IEntityLoadConfiguration"/> into a <see cref="QueryLoadConfiguration"/> instance.
        /// </summary>
        /// <param name="configuration">The configuration to convert from.</param>
        /// <returns>The converted configuration.</returns>
        public static QueryLoadConfiguration ToQueryLoadConfiguration(IEntityLoadConfiguration configuration)
        {
            // A null input gives a null result instead of an exception.
            if (configuration == null)
                return null;

            // Always sets LoadEntities to true, because the three-option constructor is used.
            return new QueryLoadConfiguration(configuration.CultureLoadOption, configuration.PropertyLoadOption, configuration.RelationLoadOption);
        }
    }
}
