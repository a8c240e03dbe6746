using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity definition query result class to support result set navigation
    /// </summary>
    public class EntityDefinitionQueryResult : QueryResultBase<IEntityDefinition>, IEntityDefinitionQueryResult
    {
        private readonly IMClient _client;

        /// <summary>
        /// Initializes a new instance of <see cref="EntityDefinitionQueryResult"/>
        /// </summary>
        /// <param name="client"></param>
        /// <param name="items"></param>
        /// <param name="totalItems"></param>
        /// <param name="offset"></param>
        public EntityDefinitionQueryResult(IMClient client, IEnumerable<IEntityDefinition> items, long totalItems, long offset)
            : base(items, totalItems, offset)
        {
            // The client is kept so that iterators created from this result can fetch further
            // pages.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityDefinitionIterator"/>
        /// </summary>
        /// <remarks>
        /// The <see cref="EntityDefinitionIterator"/> will be initialized with the current result.
        /// </remarks>
        /// <returns></returns>
        public IEntityDefinitionIterator CreateIterator()
        {
            // The page size is taken from this result's item count, so a short last page gives
            // smaller pages afterwards.
            return new EntityDefinitionIterator(_client, this);
        }
    }
}
