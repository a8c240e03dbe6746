using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity definition id iterator class to support iterating over result sets of entity definition ids
    /// </summary>
    public class EntityDefinitionIdIterator : SkipTakeIteratorBase<IIdQueryResult>, IIdIterator
    {
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIdIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="pageSize">The amount of entity definition ids to be fetched per page</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="pageSize"/> is not greater than 0.</exception>
        public EntityDefinitionIdIterator(IMClient client, long pageSize)
            : base(pageSize)
        {
            // The base constructor runs first, so a page size that is not positive is rejected
            // before the client is checked.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIdIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="result">An instance of <see cref="IIdQueryResult"/> to continue iteration on.</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="result"/> is <see langword="null"/>.</exception>
        public EntityDefinitionIdIterator(IMClient client, IIdQueryResult result)
            : base(result)
        {
            // The result was already checked by the base constructor, which also took the page
            // size from its item count.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <inheritdoc />
        protected override async Task<IIdQueryResult> GetResultAsync(long skip, long take)
        {
            // The skip and take come from the paging base, which takes the skip from the current
            // result's offset plus its item count.
            return await _client.EntityDefinitions
                .GetRangeIdsAsync(skip, take)
                .ConfigureAwait(false);
        }
    }
}
