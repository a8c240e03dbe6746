/*
 * Starts and continues scrolls over query results, with one implementation for entity results and
 * one, through explicit interface members, for id-only results. Starting sends the query and its
 * load configuration through SchemaQuerying and uses query.Skip, or 0 when unset, as the first
 * page's offset. Continuing sends a ScrollRequest built from the scroll id, scroll time and load
 * configuration, with the offset supplied by the caller. Both kinds share the request path and
 * differ only in which mapper method shapes the result.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Mappers;
using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Querying
{
    internal class ScrollEngine : IScrollEngine<IEntityScrollResult>, IScrollEngine<IIdScrollResult>
    {
        private readonly IExtendedMClient _client;
        private readonly IQueryingMapper _mapper;
        /// <summary>
        /// Built here from the same client, so queries use that client's version checker, routes
        /// and raw HTTP access.
        /// </summary>
        private readonly SchemaQuerying _schemaQuerying;

        internal ScrollEngine(IExtendedMClient client, IQueryingMapper mapper)
        {
            _client = client;
            _mapper = mapper;
            _schemaQuerying = new SchemaQuerying(client);
        }

        public async Task<IEntityScrollResult> StartScrollAsync(Query query, IQueryLoadConfiguration loadConfiguration)
        {
            SdkGuard.NotNull(nameof(query), query);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            // Validating here fails before any server call; SchemaQuerying validates the query
            // again.
            query.Validate();

            var result = await _schemaQuerying.QueryWithSchemaAsync(query, loadConfiguration).ConfigureAwait(false);
            return await _mapper.MapEntityScrollResult(result, query.Skip.GetValueOrDefault()).ConfigureAwait(false);
        }

        public async Task<IEntityScrollResult> ContinueScrollAsync(string scrollId, TimeSpan scrollTime, IQueryLoadConfiguration loadConfiguration, long offset)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(scrollId), scrollId);
            // Rejects a blank scroll id, a zero or negative scroll time, a null load configuration
            // and a negative offset before any request is built.
            SdkGuard.StrictlyPositive(nameof(scrollTime), scrollTime);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            SdkGuard.NotNegative(nameof(offset), offset);

            var scrollRequest = CreateScrollRequest(scrollId, scrollTime, loadConfiguration);
            var result = await _schemaQuerying.ScrollWithSchemaAsync(scrollRequest).ConfigureAwait(false);
            return await _mapper.MapEntityScrollResult(result, offset).ConfigureAwait(false);
        }

        /// <summary>
        /// Explicit implementation: callers reach the id variant only through
        /// IScrollEngine&lt;IIdScrollResult&gt;, since the public members return entity results.
        /// </summary>
        async Task<IIdScrollResult> IScrollEngine<IIdScrollResult>.StartScrollAsync(Query query, IQueryLoadConfiguration loadConfiguration)
        {
            SdkGuard.NotNull(nameof(query), query);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            query.Validate();

            var result = await _schemaQuerying.QueryWithSchemaAsync(query, loadConfiguration).ConfigureAwait(false);
            return await _mapper.MapEntityIdScrollResult(result, query.Skip.GetValueOrDefault()).ConfigureAwait(false);
        }

        async Task<IIdScrollResult> IScrollEngine<IIdScrollResult>.ContinueScrollAsync(string scrollId, TimeSpan scrollTime, IQueryLoadConfiguration loadConfiguration, long offset)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(scrollId), scrollId);
            SdkGuard.StrictlyPositive(nameof(scrollTime), scrollTime);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            SdkGuard.NotNegative(nameof(offset), offset);

            var scrollRequest = CreateScrollRequest(scrollId, scrollTime, loadConfiguration);
            var result = await _schemaQuerying.ScrollWithSchemaAsync(scrollRequest).ConfigureAwait(false);
            return await _mapper.MapEntityIdScrollResult(result, offset).ConfigureAwait(false);
        }

        private static ScrollRequest CreateScrollRequest(string scrollId, TimeSpan scrollTime, IQueryLoadConfiguration loadConfiguration)
        {
            return new ScrollRequest
            {
                LoadConfiguration = loadConfiguration,
                ScrollId = scrollId,
                ScrollTime = scrollTime
            };
        }
    }
}
