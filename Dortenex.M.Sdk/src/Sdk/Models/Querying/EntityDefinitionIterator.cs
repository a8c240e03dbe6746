using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity definition iterator class to support iterating over result sets of entity definitions
    /// </summary>
    public class EntityDefinitionIterator : SkipTakeIteratorBase<IEntityDefinitionQueryResult>, IEntityDefinitionIterator
    {
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="pageSize">The amount of entity definitions to be fetched per page</param>
        public EntityDefinitionIterator(IMClient client, long pageSize)
            : base(pageSize)
        {
            // A page size that is not positive is rejected by the base constructor before this
            // check runs.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="result">An instance of <see cref="IEntityDefinitionQueryResult"/> to continue iteration on.</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="result"/> is <see langword="null"/>.</exception>
        public EntityDefinitionIterator(IMClient client, IEntityDefinitionQueryResult result)
            : base(result)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <inheritdoc />
        protected override async Task<IEntityDefinitionQueryResult> GetResultAsync(long skip, long take)
        {
            // Each call fetches a single page of definitions, so moving through the pages costs
            // one request per step.
            return await _client.EntityDefinitions
                .GetRangeAsync(skip, take)
                .ConfigureAwait(false);
        }

    }
}
