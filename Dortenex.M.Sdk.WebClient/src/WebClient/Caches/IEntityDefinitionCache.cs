/*
 * Cache contract for entity definitions: load one, or look up or invalidate one by id or by name.
 */
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.WebClient.Caches
{
    internal interface IEntityDefinitionCache
    {
        IEntityDefinition Get(long id);
        IEntityDefinition Get(string definitionName);
        void Invalidate(long id);
        void Invalidate(string definitionName);
        void Load(IEntityDefinition entityDefinition);
    }
}
