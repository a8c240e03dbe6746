using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with entities.
    /// </summary>
    public interface IEntitiesClient
    {
        #region Public 

        /// <summary>
        /// Gets an entity by its unique identifier.
        /// </summary>
        /// <param name="id">The unique numerical identifier of the entity to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the entity will be loaded.</param>
        /// <returns>The entity with the specified unique identifier.</returns>
        Task<IEntity> GetAsync(long id, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets multiple entity by their unique identifiers.
        /// </summary>
        /// <param name="ids">The unique numerical identifiers of the entities to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the entities will be loaded.</param>
        /// <returns>The entities with the specified unique identifiers.</returns>
        Task<IList<IEntity>> GetManyAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets an entity by its unique identifier.
        /// </summary>
        /// <param name="identifier">The unique identifier of the entity to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the entity will be loaded.</param>
        /// <returns>The entity with the specified unique identifier.</returns>
        Task<IEntity> GetAsync(string identifier, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets multiple entity by their unique identifiers.
        /// </summary>
        /// <param name="identifiers">The unique identifiers of the entities to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the entities will be loaded.</param>
        /// <returns>The entities with the specified unique identifiers.</returns>
        Task<IList<IEntity>> GetManyAsync(IEnumerable<string> identifiers, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets all entities of a specified definition.
        /// </summary>
        /// <param name="definition">The name of the definition of which the entities should be retrieved.</param>
        /// <param name="loadConfiguration">An object specifying which parts of each entity should be loaded.</param>
        /// <param name="skip">The amount of entities that should be skipped in the resulting set.</param>
        /// <param name="take">The amount of entities that should be taken in the resulting set.</param>
        /// <returns>A result containing the entities that match the specified criteria.</returns>
        Task<IEntityQueryResult> GetByDefinitionAsync(string definition, IEntityLoadConfiguration loadConfiguration = null, int skip = Defaults.Entities.Skip, int take = Defaults.Entities.Take);

        /// <summary>
        /// Gets the unique identifiers of all entities of a specified definition.
        /// </summary>
        /// <param name="definition">The name of the definition of which the unique identifiers should be retrieved.</param>
        /// <param name="skip">The amount of unique identifiers that should be skipped in the resulting set.</param>
        /// <param name="take">The amount of unique identifiers that should be taken in the resulting set.</param>
        /// <returns>A result containing the unique numerical identifiers that match the specified criteria.</returns>
        Task<IIdQueryResult> GetIdsByDefinitionAsync(string definition, int skip = Defaults.Entities.Skip, int take = Defaults.Entities.Take);

        /// <summary>
        /// Returns an iterator that can be used to iterate over all entities with a specified definition.
        /// </summary>
        /// <param name="definition">The name of the definition for which the entities should be retrieved.</param>
        /// <param name="loadConfiguration">An object specifying which parts of each entity should be loaded.</param>
        /// <returns>An iterator that can be used to iterate over all entities with the specified definition.</returns>
        IEntityIterator GetEntityIterator(string definition, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Returns an iterator that can be used to iterate over all entity ids with a specified definition.
        /// </summary>
        /// <param name="definition">The name of the definition for which the entities should be retrieved.</param>
        /// <returns>An iterator that can be used to iterate over all entity ids with the specified definition.</returns>
        IIdIterator GetEntityIdIterator(string definition);

        /// <summary>
        /// Save an entity to the M.
        /// </summary>
        /// <param name="entity">The entity to save.</param>
        /// <returns>A task with result containing the unique numerical identifier of the saved entity.</returns>
        Task<long> SaveAsync(IEntity entity);

        /// <summary>
        /// Deletes an entity with a specific unique identifier from the M.
        /// </summary>
        /// <param name="entityId">The unique numerical identifier of the entity to delete.</param>
        Task DeleteAsync(long entityId);

        #endregion Public
    }
}
