/*
 * Groups the six mappers behind one object, so a consumer reaches each of them through a single
 * dependency.
 */
namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IMappers
    {
        IApiResourceMapper ApiResourceMapper { get; }

        IEntityMapper EntityMapper { get; }

        IEntityDefinitionMapper EntityDefinitionMapper { get; }

        IQueryingMapper QueryingMapper { get; }

        IPolicyMapper PolicyMapper { get; }

        IDataSourceMapper DataSourceMapper { get; }
    }
}
