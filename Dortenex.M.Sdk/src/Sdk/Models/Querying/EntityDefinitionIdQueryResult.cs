using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity definition id query result class to support result set navigation
    /// </summary>
    public class EntityDefinitionIdQueryResult : QueryResultBase<long>, IIdQueryResult
    {
        private readonly IMClient _client;

        /// <summary>
        /// Initializes a new instance of <see cref="EntityDefinitionIdQueryResult"/>
        /// </summary>
        /// <param name="client">an instance of <see cref="IMClient"/> to be used for navigation</param>
        /// <param name="items">The entity definition ids</param>
        /// <param name="totalItems">The total amount of entity definition ids</param>
        /// <param name="offset">The amount of entity definition ids that this result was offset with</param>
        public EntityDefinitionIdQueryResult(IMClient client, IEnumerable<long> items, long totalItems, long offset)
            : base(items, totalItems, offset)
        {
            // Items, total and offset are checked by the base constructor before the client is
            // checked.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIdIterator"/>
        /// </summary>
        /// <remarks>
        /// The <see cref="EntityDefinitionIdIterator"/> will be initialized with the current result.
        /// </remarks>
        /// <returns></returns>
        public IIdIterator CreateIterator()
        {
            // The new iterator starts on this result, and its page size is this result's item
            // count, or 50 when the result is empty.
            return new EntityDefinitionIdIterator(_client, this);
        }
    }
}
