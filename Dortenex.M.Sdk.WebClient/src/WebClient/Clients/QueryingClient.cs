/*
 * Runs entity and id queries, choosing the request path by server version. If the server is
 * compatible with 3.1.0, the query is sent unchanged together with an explicit query load
 * configuration. Otherwise a copy is sent with its scroll time cleared and its load mode forced;
 * these changes are made to the copy, not to the query passed in. Both paths send through the
 * injected ISchemaQuerying and pass the result, together with the caller's query, to
 * IQueryingMapper. Scrolling is left to the base class, which obtains engines from the two
 * overrides at the end.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Mappers;
using Dortenex.M.Sdk.WebClient.Models.Querying;
using System.Threading.Tasks;
using EntityLoadConfigurationMapper = Dortenex.M.Framework.Essentials.Mappers.EntityLoadConfigurationMapper;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class QueryingClient : QueryingClientBase
    {
        private readonly IExtendedMClient _client;
        private readonly IQueryingMapper _mapper;
        private readonly ISchemaQuerying _schemaQuerying;

        public QueryingClient(IExtendedMClient client, IQueryingMapper mapper, ISchemaQuerying schemaQuerying)
            : base(client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
            _mapper = mapper;
            _schemaQuerying = schemaQuerying;
        }

        /// <inheritdoc />
        public override async Task<IEntityQueryResult> QueryAsync(Query query, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNull(nameof(query), query);
            // Validation runs before the version check, so an invalid query fails before any
            // request is made.
            query.Validate();

            // 3.1.0 is a threshold. Servers compatible with it take the load configuration as a
            // separate argument; older ones need it set on the query.
            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 1, 0)).ConfigureAwait(continueOnCapturedContext: false))
            {
                IQueryLoadConfiguration queryLoadConfiguration = ResolveLoadConfiguration(query, loadConfiguration);
                Sdk.Resources.Base.QueryResultResource queryResultResource = await _schemaQuerying.QueryWithSchemaAsync(query, queryLoadConfiguration).ConfigureAwait(continueOnCapturedContext: false);
                // loadConfiguration is replaced with the one derived from what was actually sent,
                // so the mapper sees that configuration even when the caller passed null.
                loadConfiguration = QueryLoadConfigurationMapper.ToEntityLoadConfiguration(queryLoadConfiguration);

                return await _mapper.MapEntityQueryResult(queryResultResource, query, loadConfiguration).ConfigureAwait(continueOnCapturedContext: false);
            }

            Query queryCopy = query.Copy();
            // ScrollTime is cleared only on the copy; scrolling goes through the scroll engines
            // instead.
            queryCopy.ScrollTime = null;
            // The entity path forces entities to be loaded, while the id path further down forces
            // only ids.
            queryCopy.MakeSureEntitiesAreLoaded();

            Sdk.Resources.Base.QueryResultResource copyResultResource;
            // With a null loadConfiguration the copy keeps whatever load configuration it
            // inherited from the query.
            if (loadConfiguration != null)
            {
                QueryLoadConfiguration copyLoadConfiguration = EntityLoadConfigurationMapper.ToQueryLoadConfiguration(loadConfiguration);
                queryCopy.LoadConfiguration = copyLoadConfiguration;
            }
            copyResultResource = await _schemaQuerying.QueryWithSchemaAsync(queryCopy).ConfigureAwait(continueOnCapturedContext: false);

            // The mapper receives the caller's query and load configuration, not the modified
            // copy.
            return await _mapper.MapEntityQueryResult(copyResultResource, query, loadConfiguration).ConfigureAwait(continueOnCapturedContext: false);

        }

        /// <inheritdoc />
        public override async Task<IIdQueryResult> QueryIdsAsync(Query query)
        {
            SdkGuard.NotNull(nameof(query), query);
            query.Validate();

            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 1, 0)).ConfigureAwait(continueOnCapturedContext: false))
            {
                // QueryLoadConfiguration.Ids is passed regardless of any load settings on the
                // query, so only ids are requested.
                Sdk.Resources.Base.QueryResultResource queryResult = await _schemaQuerying.QueryWithSchemaAsync(query, QueryLoadConfiguration.Ids).ConfigureAwait(continueOnCapturedContext: false);
                return await _mapper.MapEntityIdQueryResult(queryResult, query).ConfigureAwait(continueOnCapturedContext: false);
            }

            Query queryCopy = query.Copy();
            queryCopy.ScrollTime = null;
            queryCopy.MakeSureOnlyIdsAreLoaded();

            Sdk.Resources.Base.QueryResultResource copyQueryResult = await _schemaQuerying.QueryWithSchemaAsync(queryCopy).ConfigureAwait(continueOnCapturedContext: false);
            return await _mapper.MapEntityIdQueryResult(copyQueryResult, query).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Each call builds a new ScrollEngine. The entity and id engines are the same type, built
        /// from the same client and mapper.
        /// </summary>
        protected override IScrollEngine<IEntityScrollResult> GetEntityScrollEngine()
        {
            return new ScrollEngine(_client, _mapper);
        }

        protected override IScrollEngine<IIdScrollResult> GetIdScrollEngine()
        {
            return new ScrollEngine(_client, _mapper);
        }
    }
}
