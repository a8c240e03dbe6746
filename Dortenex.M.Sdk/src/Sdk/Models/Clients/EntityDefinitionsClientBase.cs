/*
 * Abstract base for entity definition clients in which every lookup, cached lookup, save and
 * delete is left to subclasses. It implements only the two factory methods that create iterators
 * over definitions. Both factory methods hand the iterator the client stored by the constructor,
 * together with a page size. Because the constructor rejects a null client, any iterator created
 * here always gets a non-null client.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// The class EntityDefinitionsClientBase can't be instantiated and must be subclassed to be used.
    /// </summary>
    public abstract class EntityDefinitionsClientBase : IEntityDefinitionsClient
    {
        /// <summary>
        /// Used only to construct the definition iterators below; the abstract members receive no
        /// access to it from this class.
        /// </summary>
        private readonly IMClient _client;

        /// <inheritdoc cref="IEntityDefinitionsClient.GetAsync(string)" />
        public abstract Task<IEntityDefinition> GetAsync(string name);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetCachedAsync(string)" />
        public abstract Task<IEntityDefinition> GetCachedAsync(string name);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetAsync(long)" />
        public abstract Task<IEntityDefinition> GetAsync(long id);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetCachedAsync(long)" />
        public abstract Task<IEntityDefinition> GetCachedAsync(long id);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetNameAsync(long)" />
        public abstract Task<string> GetNameAsync(long id);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetNameCachedAsync(long)" />
        public abstract Task<string> GetNameCachedAsync(long id);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetIdAsync(string)" />
        public abstract Task<long?> GetIdAsync(string name);

        ///<inheritdoc cref="IEntityDefinitionsClient.GetIdCachedAsync(string)" />
        public abstract Task<long?> GetIdCachedAsync(string name);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetManyAsync(IEnumerable{string})" />
        public abstract Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<string> names);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetManyCachedAsync(IEnumerable{string})" />
        public abstract Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<string> names);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetManyAsync(IEnumerable{long})" />
        public abstract Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<long> ids);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetManyCachedAsync(IEnumerable{long})" />
        public abstract Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<long> ids);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetNamesAsync(IEnumerable{long})" />
        public abstract Task<IDictionary<long, string>> GetNamesAsync(IEnumerable<long> ids);

        ///<inheritdoc cref="IEntityDefinitionsClient.GetNamesCachedAsync(IEnumerable{long})" />
        public abstract Task<IDictionary<long, string>> GetNamesCachedAsync(IEnumerable<long> ids);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetIdsAsync(IEnumerable{string})" />
        public abstract Task<IDictionary<string, long>> GetIdsAsync(IEnumerable<string> names);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetIdsCachedAsync(IEnumerable{string})" />
        public abstract Task<IDictionary<string, long>> GetIdsCachedAsync(IEnumerable<string> names);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetManyIdsAsync(IEnumerable{string})" />
        [Obsolete]
        public abstract Task<IList<long>> GetManyIdsAsync(IEnumerable<string> names);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetRangeAsync(long, long)" />
        public abstract Task<IEntityDefinitionQueryResult> GetRangeAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take);

        /// <inheritdoc cref="IEntityDefinitionsClient.GetRangeIdsAsync(long, long)" />
        public abstract Task<IIdQueryResult> GetRangeIdsAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take);

        /// <inheritdoc cref="IEntityDefinitionsClient.DeleteAsync(long)" />
        public abstract Task DeleteAsync(long id);

        /// <inheritdoc cref="IEntityDefinitionsClient.DeleteAsync(string)" />
        public abstract Task DeleteAsync(string name);

        /// <inheritdoc cref="IEntityDefinitionsClient.SaveAsync(IEntityDefinition)" />
        public abstract Task<long> SaveAsync(IEntityDefinition entityDefinition);

        ///<inheritdoc cref="IEntityDefinitionsClient.CreateEntityDefinitionIterator(long)"/>
        public IEntityDefinitionIterator CreateEntityDefinitionIterator(long pageSize = Defaults.Iterating.PageSize)
        {
            // The page size defaults to Defaults.Iterating.PageSize. It is passed on without any
            // check in this class, so any range validation falls to the iterator.
            return new EntityDefinitionIterator(_client, pageSize);
        }

        ///<inheritdoc cref="IEntityDefinitionsClient.CreateEntityDefinitionIdIterator(long)"/>
        public IIdIterator CreateEntityDefinitionIdIterator(long pageSize = Defaults.Iterating.PageSize)
        {
            // Counterpart of the method above that yields definition ids instead of full
            // definitions, with the same page size handling.
            return new EntityDefinitionIdIterator(_client, pageSize);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityDefinitionsClientBase" /> class.
        /// </summary>
        /// <param name="client">The client.</param>
        protected EntityDefinitionsClientBase(IMClient client)
        {
            // The check has to come before the assignment, because the field is read-only and the
            // iterators depend on it.
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }
    }
}
