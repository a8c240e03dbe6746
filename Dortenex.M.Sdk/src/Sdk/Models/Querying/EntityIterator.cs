using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Entity iterator class to support iterating over result sets of entities
    /// </summary>
    public class EntityIterator : LoadingQueryIteratorBase<IEntityQueryResult>, IEntityIterator
    {
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new <see cref="EntityIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="query">An instance of <see cref="Query"/> to iterate entities for</param>
        /// <param name="loadConfiguration"></param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="query"/> is <see langword="null"/>;
        /// or <paramref name="loadConfiguration"/> is <see langword="null"/>.</exception>
        public EntityIterator(IMClient client, Query query, IEntityLoadConfiguration loadConfiguration)
            : base(query, loadConfiguration)
        {
            // Query and load configuration are checked and the query is copied by the base
            // constructor first.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <summary>
        /// Creates a new <see cref="EntityIterator"/>
        /// </summary>
        /// <param name="client">An instance of <see cref="IMClient"/> to be used for iteration</param>
        /// <param name="query">An instance of <see cref="Query"/> to iterate entities for</param>
        /// <param name="loadConfiguration"></param>
        /// <param name="result">An instance of <see cref="IEntityQueryResult"/> to continue iteration on.</param>
        /// <exception cref="System.Exception"><paramref name="client"/> is <see langword="null"/>;
        /// or <paramref name="query"/> is <see langword="null"/>;
        /// or <paramref name="loadConfiguration"/> is <see langword="null"/>
        /// or <paramref name="result"/> is <see langword="null"/>.</exception>
        public EntityIterator(IMClient client, Query query, IEntityLoadConfiguration loadConfiguration,
            IEntityQueryResult result) 
            : base(query, loadConfiguration, result)
        {
            // The result becomes Current, so paging continues from its offset and item count.
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        /// <inheritdoc />
        protected override async Task<IEntityQueryResult> GetResultAsync(Query query,
            IEntityLoadConfiguration loadConfiguration)
        {
            // Every page is loaded with the same load configuration that was given when the
            // iterator was created.
            return await _client.Querying.QueryAsync(query, loadConfiguration)
                .ConfigureAwait(false);
        }
    }
}
