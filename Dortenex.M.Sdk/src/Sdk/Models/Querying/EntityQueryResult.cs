using System.Collections.Generic;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity query result class to support result set navigation
    /// </summary>
    public class EntityQueryResult : QueryResultBase<IEntity>, IEntityQueryResult
    {
        private readonly IMClient _client;
        private readonly Query _query;
        private readonly IEntityLoadConfiguration _loadConfiguration;

        /// <summary>
        /// Initializes a new instance of <see cref="EntityQueryResult"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for navigation</param>
        /// <param name="query"></param>
        /// <param name="loadConfiguration"></param>
        /// <param name="entities">The entities</param>
        /// <param name="totalItems">The total amount of entities</param>
        /// <param name="offset">The amount of entities that this result was offset with</param>
        public EntityQueryResult(IMClient client, Query query, IEntityLoadConfiguration loadConfiguration,
            IEnumerable<IEntity> entities, long totalItems, long offset)
            : base(entities, totalItems, offset)
        {
            SdkGuard.NotNull(nameof(client), client);
            SdkGuard.NotNull(nameof(query), query);

            _client = client;
            _query = query;
            // The load configuration is not checked here, but creating an iterator from this
            // result throws if it is null.
            _loadConfiguration = loadConfiguration;
        }

        /// <summary>
        /// Creates a new <see cref="EntityIterator"/>
        /// </summary>
        /// <remarks>
        /// The <see cref="EntityIterator"/> will be initialized with the current result.
        /// </remarks>
        /// <returns></returns>
        public IEntityIterator CreateIterator()
        {
            // The iterator gets this result's query and load configuration, so every later page
            // loads the same way.
            return new EntityIterator(_client, _query, _loadConfiguration, this);
        }
    }
}
