using System.Collections.Generic;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity id query result class to support result set navigation
    /// </summary>
    public class EntityIdQueryResult : QueryResultBase<long>, IIdQueryResult
    {
        private readonly IMClient _client;
        private readonly Query _query;

        /// <summary>
        /// Initializes a new instance of <see cref="EntityIdQueryResult"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for navigation</param>
        /// <param name="query"></param>
        /// <param name="ids">The entity ids</param>
        /// <param name="totalItems">The total amount of entity ids</param>
        /// <param name="offset">The amount of entity ids that this result was offset with</param>
        public EntityIdQueryResult(IMClient client, Query query, IEnumerable<long> ids, long totalItems, long offset)
            : base(ids, totalItems, offset)
        {
            // The query is kept so that an iterator created from this result can run the same
            // query for other pages.
            SdkGuard.NotNull(nameof(client), client);
            SdkGuard.NotNull(nameof(query), query);

            _client = client;
            _query = query;
        }

        /// <summary>
        /// Creates a new <see cref="EntityIdIterator"/>
        /// </summary>
        /// <remarks>
        /// The <see cref="EntityIdIterator"/> will be initialized with the current result.
        /// </remarks>
        /// <returns></returns>
        public IIdIterator CreateIterator()
        {
            // The iterator copies the query, so its changes to Skip never reach the query kept by
            // this result.
            return new EntityIdIterator(_client, _query, this);
        }
    }
}
