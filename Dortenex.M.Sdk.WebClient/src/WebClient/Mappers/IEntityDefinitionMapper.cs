/*
 * Maps entity definitions between API resources and SDK contract objects in both directions, one
 * at a time or as lists built from either a collection resource or a plain sequence of resources,
 * with every conversion asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Resources.Base;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IEntityDefinitionMapper
    {
        Task<Dortenex.M.Sdk.Contracts.Base.IEntityDefinition> MapEntityDefinitionAsync(EntityDefinitionResource resource);

        Task<EntityDefinitionResource> MapEntityDefinitionAsync(Dortenex.M.Sdk.Contracts.Base.IEntityDefinition definition);

        Task<IList<Dortenex.M.Sdk.Contracts.Base.IEntityDefinition>> MapEntityDefinitionsAsync(EntityDefinitionCollectionResource collection);

        Task<IList<Dortenex.M.Sdk.Contracts.Base.IEntityDefinition>> MapEntityDefinitionsAsync(IEnumerable<EntityDefinitionResource> collection);
    }
}
