/*
 * Turns a query load configuration into an entity load configuration by passing on its culture,
 * property and relation options; LoadEntities is dropped, and null gives null.
 */
using Dortenex.M.Framework.Essentials.LoadConfigurations;

namespace Dortenex.M.Sdk.Mappers
{
    public static class QueryLoadConfigurationMapper
    {
        public static EntityLoadConfiguration ToEntityLoadConfiguration(IQueryLoadConfiguration configuration)
        {
            return configuration == null
                ? null
                : new EntityLoadConfiguration(configuration.CultureLoadOption, configuration.PropertyLoadOption,
                    configuration.RelationLoadOption);
        }
    }
}
