/*
 * Runs entity queries and scroll continuations against the entities_by_query and
 * entities_by_scroll routes, asking the server for a minimal schema. All three public paths end in
 * QueryEndpointAsync, which sets X-ApiVersion to 3 on servers compatible with file version 3.1 and
 * to 2 otherwise, posts the JSON body and reads back a QueryResultResource. On newer servers the
 * load configuration travels beside the query in a QueryRequest; on older ones it travels inside
 * the query itself.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Querying
{
    internal class SchemaQuerying : ISchemaQuerying
    {
        private readonly IExtendedMClient _client;

        public SchemaQuerying(IExtendedMClient client)
        {
            _client = client;
        }

        public async Task<QueryResultResource> QueryWithSchemaAsync(Query query, IQueryLoadConfiguration loadConfiguration)
        {
            SdkGuard.NotNull(nameof(query), query);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            query.Validate(); // This can fail if feature is not supported, which would happen before requestion API routes.

            // Older servers take the load configuration inside the query, so a copy receives it
            // and the single-argument overload sends that copy, leaving the caller's query
            // unchanged on this path.
            var isCompatible = await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 1, 0, 0)).ConfigureAwait(false);
            if(!isCompatible)
            {
                var clonedQuery = query.Copy();
                clonedQuery.LoadConfiguration = loadConfiguration;
                return await QueryWithSchemaAsync(clonedQuery);
            }

            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);
            var endpoint = new Uri(routes["entities_by_query"].Bind());

            // On this path the caller's own query object loses its load configuration, because the
            // configuration is sent beside it in QueryRequest instead.
            query.LoadConfiguration = null;
            var queryRequest = new QueryRequest { Query = query, LoadConfiguration = loadConfiguration };
            var content = new JsonContent(queryRequest);          

            return await QueryEndpointAsync(endpoint, content).ConfigureAwait(false);
        }

        public async Task<QueryResultResource> QueryWithSchemaAsync(Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            query.Validate();   // This can fail if feature is not supported, which would happen before requestion API routes.

            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);
            var endpoint = new Uri(routes["entities_by_query"].Bind());

            var content = new JsonContent(query);

            return await QueryEndpointAsync(endpoint, content).ConfigureAwait(false);
        }

        public async Task<QueryResultResource> ScrollWithSchemaAsync(ScrollRequest scrollRequest)
        {
            SdkGuard.NotNull(nameof(scrollRequest), scrollRequest);

            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);
            var endpoint = new Uri(routes["entities_by_scroll"].Bind());

            var content = new JsonContent(scrollRequest);

            return await QueryEndpointAsync(endpoint, content).ConfigureAwait(false);
        }

        private async Task<QueryResultResource> QueryEndpointAsync(Uri endpoint, JsonContent content)
        {
            // Compatibility is checked again here because the scroll and single-argument paths
            // reach this method without any check of their own.
            var isCompatible = await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 1, 0, 0)).ConfigureAwait(false);
            if (isCompatible)
                content.Headers.Add("X-ApiVersion", "3");
            else
                content.Headers.Add("X-ApiVersion", "2");

            content.Headers.Add("minimalSchema", "true");
            var response = await _client.Raw.PostAsync(endpoint, content).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
            return await response.Content.ReadAsJsonAsync<QueryResultResource>().ConfigureAwait(false);
        }
    }
}
