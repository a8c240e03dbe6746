/*
 * Declares async reads, searches, creation, saving and deletion of Content Hub entities and their
 * definitions, typed with the SDK contract interfaces.
 */
using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Repository
{
    /// <summary>
    /// Entity access in Content Hub through the Dortenex SDK contracts.
    /// </summary>
    public interface IContentHubRepository
    {
        Task<IEntityDefinition> GetEntityDefinitionAsync(string entityDefinitionName);
        Task<IPropertyDefinition> GetPropertyDefinitionAsync(string entityDefinitionName, string propertyDefinitionName);
        /// <summary>
        /// Each search and get overload takes only strings, and the three-argument forms add a
        /// leading definitionName, so swapped arguments still compile.
        /// </summary>
        Task<IList<IEntity>> SearchEntitiesAsync(string propertyName, string searchTerm);
        Task<IList<IEntity>> SearchEntitiesAsync(string definitionName, string propertyName, string searchTerm);
        Task<IList<IEntity>> GetEntitiesAsync(string definitionName, string propertyName, string propertyValue);
        Task<IList<IEntity>> GetEntitiesAsync(string propertyName, string propertyValue);
        Task<IEntity> GetEntityByIdentifierAsync(string identifier);
        Task<IEntity> GetEntityByIdAsync(long id);
        Task<IEntity> CreateEntityAsync(string definitionName);
        /// <summary>
        /// The returned long is the same id type that GetEntityByIdAsync and DeleteEntityAsync
        /// accept.
        /// </summary>
        Task<long> SaveEntityAsync(IEntity entity);
        Task DeleteEntityAsync(long entityId);
    }
}
