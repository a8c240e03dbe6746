using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for querying the M for entities using different offers.
    /// </summary>
    public interface IQueryingClient
    {
        #region Public 

        /// <summary>
        /// Gets an entity by executing a query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="loadConfiguration">The configuration specifying which part of the entity should be loaded.</param>
        /// <returns>The entity retrieved by the query.</returns>
        /// <exception cref="MultipleResultsException">Thrown when multiple results are found.</exception>
        Task<IEntity> SingleAsync(Query query, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets the unique identifier of a single entity by executing a query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <returns>The unique numerical identifier of the single entity matching the specified query.</returns>
        /// <exception cref="MultipleResultsException">Thrown when multiple results are found.</exception>
        Task<long?> SingleIdAsync(Query query);

        /// <summary>
        /// Gets an entity query result by executing a query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <param name="loadConfiguration">The configuration specifying which part of the entity should be loaded.</param>
        /// <returns>The query result containing the entities retrieved by the query.</returns>
        Task<IEntityQueryResult> QueryAsync(Query query, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets the id query result by executing a query.
        /// </summary>
        /// <param name="query">The query to execute.</param>
        /// <returns>The query result containing the unique numerical identifiers retrieved by the query.</returns>
        Task<IIdQueryResult> QueryIdsAsync(Query query);

        /// <summary>
        /// Creates an entity iterator that can be used to iterate over all entities that match a query.
        /// </summary>
        /// <param name="query">The query matching all the entities to iterate.</param>
        /// <param name="loadConfiguration">The configuration specifying which part of the entity should be loaded.</param>
        /// <returns>An iterator that can be used to iterate over all entities that match the specified query.</returns>
        IEntityIterator CreateEntityIterator(Query query, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Creates an id iterator that can be used to iterate over all ids of entities that match a query.
        /// </summary>
        /// <param name="query">The query matchin gall the entities to iterate.</param>
        /// <returns>An iterator that can be used to iterate over all entity ids that match the specified query.</returns>
        IIdIterator CreateEntityIdIterator(Query query);

        /// <summary>
        /// Creates an entity scroller that can be used to scroll over all entities that match a query.
        /// </summary>
        /// <param name="query">The query matching all the entities to iterate.</param>
        /// <param name="scrollTime">The length of time the result set will be available on the server.</param>
        /// <param name="loadConfiguration">The configuration specifying which part of the entity should be loaded.</param>
        /// <returns>An iterator that can be used to iterate over all entities that match the specified query.</returns>
        IEntityScroller CreateEntityScroller(Query query, System.TimeSpan? scrollTime = null, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Creates an entity id scroller that can be used to scroll over all entities that match a query.
        /// </summary>
        /// <param name="query">The query matching all the entities to iterate.</param>
        /// <param name="scrollTime">The length of time the result set will be available on the server.</param>
        /// <returns>An iterator that can be used to iterate over all entities that match the specified query.</returns>
        IIdScroller CreateEntityIdScroller(Query query, System.TimeSpan? scrollTime = null);

        #endregion Public
    }
}
