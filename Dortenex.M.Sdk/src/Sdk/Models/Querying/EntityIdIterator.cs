using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity id iterator class to support iterating over result sets of entity ids
    /// </summary>
    public class EntityIdIterator : QueryIteratorBase<IIdQueryResult>, IIdIterator
    {
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new <see cref="EntityIdIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="query">An instance of <see cref="Query"/> to iterate entity ids for</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="query"/> is <see langword="null"/>.</exception>
        public EntityIdIterator(IMClient client, Query query)
            : base(query)
        {
            // The base constructor copies the query, so later changes to the caller's query do not
            // affect this iterator.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityIdIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="query">An instance of <see cref="Query"/> to iterate entity ids for</param>
        /// <param name="result">An instance of <see cref="IIdQueryResult"/> to continue iteration on.</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="query"/> is <see langword="null"/>;
        /// or <paramref name="result"/> is <see langword="null"/>.</exception>
        public EntityIdIterator(IMClient client, Query query, IIdQueryResult result)
            : base(query, result)
        {
            // The result becomes Current, so the first move goes to the page next to it and does
            // not fetch it again.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <inheritdoc />
        protected override async Task<IIdQueryResult> GetResultAsync(Query query)
        {
            // The query passed here is the iterator's own copy, with its Skip already set for the
            // page being requested.
            return await _client.Querying.QueryIdsAsync(query)
                .ConfigureAwait(false);
        }
    }
}
