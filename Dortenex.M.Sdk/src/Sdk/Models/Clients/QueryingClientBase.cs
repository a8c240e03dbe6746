using System;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.Mappers;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// Base implementation of <see cref="IQueryingClient"/> which defines the
    /// core functionality of the client
    /// </summary>
    public abstract class QueryingClientBase : IQueryingClient
    {
        // Client

        private readonly IMClient _client;

        /// <summary>
        /// Creates a new instance of the <see cref="QueryingClientBase"/>
        /// </summary>
        /// <param name="client">The <see cref="IMClient"/> that will be used to execute searches</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="client"/> is NULL</exception>
        protected QueryingClientBase(IMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        // Querying methods

        /// <inheritdoc />
        public abstract Task<IEntityQueryResult> QueryAsync(Query query, IEntityLoadConfiguration loadConfiguration = null);

        /// <inheritdoc />
        public abstract Task<IIdQueryResult> QueryIdsAsync(Query query);

        /// <inheritdoc />
        public async Task<IEntity> SingleAsync(Query query, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNull(nameof(query), query);

            var result = await QueryAsync(query, loadConfiguration).ConfigureAwait(false);
            // No match is not an error here: null is returned, unlike the multiple-match case
            // below.
            if (result.Items.Count == 0) return null;
            // More than one match throws, so callers get a single entity or nothing, never an
            // arbitrary pick.
            if (result.Items.Count > 1) throw new InvalidOperationException("Query returned multiple results.");

            return result.Items[0];
        }

        /// <inheritdoc />
        public async Task<long?> SingleIdAsync(Query query)
        {
            SdkGuard.NotNull(nameof(query), query);

            var result = await QueryIdsAsync(query).ConfigureAwait(false);
            // Same rule as SingleAsync: zero ids gives null, two or more ids throw.
            if (result.Items.Count == 0) return null;
            if (result.Items.Count > 1) throw new InvalidOperationException("Query returned multiple results.");

            return result.Items[0];
        }

        // Iteration and scrolling core

        /// <inheritdoc />
        public IEntityIterator CreateEntityIterator(Query query, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNull(nameof(query), query);

            // Passes through the same resolution as the scroller, then maps back, so an explicit
            // configuration wins, then the query's own one if it loads entities, else the default.
            loadConfiguration = QueryLoadConfigurationMapper
                .ToEntityLoadConfiguration(ResolveLoadConfiguration(query, loadConfiguration));

            return new EntityIterator(_client, query, loadConfiguration);
        }

        /// <inheritdoc />
        public IIdIterator CreateEntityIdIterator(Query query)
        {
            SdkGuard.NotNull(nameof(query), query);

            return new EntityIdIterator(_client, query);
        }

        /// <inheritdoc />
        public IEntityScroller CreateEntityScroller(Query query, TimeSpan? scrollTime = null, IEntityLoadConfiguration loadConfiguration = null) 
        {
            SdkGuard.NotNull(nameof(query), query);

            // The scroller takes the query-level form of the resolved configuration without
            // mapping it back.
            var configuration = ResolveLoadConfiguration(query, loadConfiguration);
            
            // When no scroll time is given, the shared default scroll time is used.
            return new EntityScroller(GetEntityScrollEngine(), query, configuration, scrollTime ?? Defaults.Scrolling.ScrollTime);
        }

        /// <inheritdoc />
        public IIdScroller CreateEntityIdScroller(Query query, TimeSpan? scrollTime = null)
        {
            // The query is passed on without a null check here.
            return new EntityIdScroller(GetIdScrollEngine(), query, scrollTime ?? Defaults.Scrolling.ScrollTime);
        }

        /// <summary>
        /// Resolves which <see cref="IQueryLoadConfiguration"/> should be used
        /// </summary>
        /// <param name="query">The query</param>
        /// <param name="loadConfiguration">The load configuration</param>
        /// <returns>The resolved load configuration</returns>
        protected static IQueryLoadConfiguration ResolveLoadConfiguration(Query query, IEntityLoadConfiguration loadConfiguration)
        {
            // The precedence is an explicit loadConfiguration first, then the query's
            // configuration only when its LoadEntities is true, then
            // QueryLoadConfiguration.Default. A query configuration with LoadEntities false or
            // null falls through to the default.
            return loadConfiguration != null ? EntityLoadConfigurationMapper.ToQueryLoadConfiguration(loadConfiguration)
                : query?.LoadConfiguration?.LoadEntities == true ? query.LoadConfiguration
                : QueryLoadConfiguration.Default;
        }

        /// <summary>
        /// Gets the entity scroll engine used to power the <see cref="IEntityScroller"/>
        /// </summary>
        /// <returns>The <see cref="IScrollEngine{V}"/></returns>
        protected abstract IScrollEngine<IEntityScrollResult> GetEntityScrollEngine();

        /// <summary>
        /// Gets the id scroll engine used to power the <see cref="IIdScroller"/>
        /// </summary>
        /// <returns>The <see cref="IScrollEngine{V}"/></returns>
        protected abstract IScrollEngine<IIdScrollResult> GetIdScrollEngine();
    }
}
