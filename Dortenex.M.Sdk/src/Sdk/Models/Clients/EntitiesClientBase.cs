/*
 * Abstract base for entity clients that leaves single-entity fetch, save, delete and fetch-by-ids
 * to subclasses, while implementing the lookups that filter entities by definition name or by
 * identifier. Each implemented member validates its arguments and then builds a LINQ query with
 * Query.CreateQuery. That query is either wrapped in an iterator or run through the Querying
 * service of the client passed to the constructor. That client is the only state the class holds,
 * and it is shared by every implemented member.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// The class EntitiesClientBase can't be instantiated and must be subclassed to be used.
    /// </summary>
    public abstract class EntitiesClientBase : IEntitiesClient
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; iterators and query calls all go
        /// through this one instance.
        /// </summary>
        private readonly IMClient _client;

        ///<inheritdoc cref="IEntitiesClient.GetAsync(long, Framework.Essentials.LoadConfigurations.IEntityLoadConfiguration)" />
        public abstract Task<IEntity> GetAsync(long id, IEntityLoadConfiguration loadConfiguration = null);

        ///<inheritdoc cref="IEntitiesClient.GetAsync(string, Framework.Essentials.LoadConfigurations.IEntityLoadConfiguration)" />
        public abstract Task<IEntity> GetAsync(string identifier, IEntityLoadConfiguration loadConfiguration = null);

        ///<inheritdoc cref="IEntitiesClient.SaveAsync(IEntity)" />
        public abstract Task<long> SaveAsync(IEntity entity);

        ///<inheritdoc cref="IEntitiesClient.DeleteAsync(long)" />
        public abstract Task DeleteAsync(long entityId);

        ///<inheritdoc cref="IEntitiesClient.GetManyAsync(IEnumerable{long}, IEntityLoadConfiguration)" />
        public abstract Task<IList<IEntity>> GetManyAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitiesClientBase" /> class.
        /// </summary>
        /// <param name="client">The client.</param>
        protected EntitiesClientBase(IMClient client)
        {
            // The null check comes before the assignment, so the iterators and query calls never
            // receive a null client.
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        ///<inheritdoc cref="IEntitiesClient.GetEntityIterator(string, IEntityLoadConfiguration)" />
        public IEntityIterator GetEntityIterator(string definition, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definition), definition);

            // The iterator gets a concrete default configuration. GetByDefinitionAsync and the
            // identifier-based GetManyAsync instead pass a null configuration straight to
            // QueryAsync.
            loadConfiguration = loadConfiguration ?? EntityLoadConfiguration.Default;

            // The query has no Skip or Take; paging through the matching entities is left to the
            // iterator that receives it.
            var query =
                Query.CreateQuery(
                    entities =>
                    entities.Where(e => e.DefinitionName == definition));

            // The iterator gets the client, so it can run the query itself each time it is
            // advanced.
            return new EntityIterator(_client, query, loadConfiguration);
        }

        ///<inheritdoc cref="IEntitiesClient.GetEntityIdIterator(string)" />
        public IIdIterator GetEntityIdIterator(string definition)
        {
            // This guard matches GetEntityIterator, but this method takes no load configuration
            // because it yields ids only.
            SdkGuard.NotNullOrWhiteSpace(nameof(definition), definition);

            var query =
                Query.CreateQuery(
                    entities =>
                    entities.Where(e => e.DefinitionName == definition));

            // Same filter as GetEntityIterator, but the id iterator is built without a load
            // configuration.
            return new EntityIdIterator(_client, query);
        }

        /// <summary>
        /// Fetches one page of entities of a definition, with skip and take defaulting to the
        /// values in Defaults.Entities.
        /// </summary>
        public async Task<IEntityQueryResult> GetByDefinitionAsync(string definition, IEntityLoadConfiguration loadConfiguration = null, int skip = Defaults.Entities.Skip, int take = Defaults.Entities.Take)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definition), definition);
            // Zero passes these checks, so a skip of 0 starts at the first entity and a take of 0
            // is not rejected here.
            SdkGuard.NotNegative(nameof(skip), skip);
            SdkGuard.NotNegative(nameof(take), take);

            // Ordering by CreatedOn before Skip and Take gives the pages a fixed sequence. For
            // example, skip 20 and take 10 selects the 21st through 30th entities of the
            // definition by creation time.
            var query =
                Query.CreateQuery(
                    entities =>
                    entities.Where(e => e.DefinitionName == definition).OrderBy(e => e.CreatedOn).Skip(skip).Take(take));

            // The load configuration may be null here; unlike in GetEntityIterator, it is passed
            // on unchanged.
            return await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false);
        }

        /// <summary>
        /// The id-only counterpart of GetByDefinitionAsync, using the same filter, ordering and
        /// paging.
        /// </summary>
        public async Task<IIdQueryResult> GetIdsByDefinitionAsync(string definition, int skip = Defaults.Entities.Skip, int take = Defaults.Entities.Take)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definition), definition);
            SdkGuard.NotNegative(nameof(skip), skip);
            SdkGuard.NotNegative(nameof(take), take);

            // This must stay identical to the query in GetByDefinitionAsync, so that the same skip
            // and take select the same entities in both methods.
            var query =
                Query.CreateQuery(
                    entities =>
                    entities.Where(e => e.DefinitionName == definition).OrderBy(e => e.CreatedOn).Skip(skip).Take(take));

            return await _client.Querying.QueryIdsAsync(query).ConfigureAwait(false);
        }

        /// <summary>
        /// Looks up entities by their string identifiers rather than by numeric ids, in a single
        /// query.
        /// </summary>
        public async Task<IList<IEntity>> GetManyAsync(IEnumerable<string> identifiers, IEntityLoadConfiguration loadConfiguration = null)
        {
            // Each identifier is checked here, and the sequence is enumerated again by ToArray
            // below, so it must be re-enumerable.
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(identifiers), identifiers);

            // The identifiers are copied into an array for the In filter when the query is built.
            // No Skip or Take is applied, so the result is whatever one query call returns.
            var query =
                Query.CreateQuery(entities => entities.Where(e => e.Identifier.In(identifiers.ToArray())));

            var result = await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false);

            // Only the Items list of the query result is returned to the caller.
            return result.Items;
        }
    }
}
