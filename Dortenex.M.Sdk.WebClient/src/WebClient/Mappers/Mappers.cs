/*
 * Creates one instance of each mapper and exposes them through IMappers. Every mapper except
 * ApiResourceMapper receives the client passed in.
 */
namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class Mappers : IMappers
    {
        public IApiResourceMapper ApiResourceMapper { get; }
        public IEntityMapper EntityMapper { get; }
        public IEntityDefinitionMapper EntityDefinitionMapper { get; }
        public IQueryingMapper QueryingMapper { get; }
        public IPolicyMapper PolicyMapper { get; }
        public IDataSourceMapper DataSourceMapper { get; }

        public Mappers(IExtendedMClient client)
        {
            ApiResourceMapper = new ApiResourceMapper();
            EntityMapper = new EntityMapper(client);
            EntityDefinitionMapper = new EntityDefinitionMapper(client);
            // QueryingMapper receives the EntityMapper instance created above, so that assignment
            // must come first.
            QueryingMapper = new QueryingMapper(client, EntityMapper);
            PolicyMapper = new PolicyMapper(client);
            DataSourceMapper = new DataSourceMapper(client);
        }
    }
}
