/*
 * Translates the SDK contract DataSourceType into the resource DataSourceType, one-to-one for Flat
 * and Hierarchical, and throws InternalException for any other value.
 */
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class DataSourceTypeMapper
    {
        internal static DataSourceType Map(Sdk.Contracts.Base.DataSourceType type)
        {
            switch (type)
            {
                case Sdk.Contracts.Base.DataSourceType.Flat:
                    return DataSourceType.Flat;
                case Sdk.Contracts.Base.DataSourceType.Hierarchical:
                    return DataSourceType.Hierarchical;
                default:
                    throw new InternalException($"Datasource type '{type.GetType().Name}' is not supported.");
            }
        }
    }
}
