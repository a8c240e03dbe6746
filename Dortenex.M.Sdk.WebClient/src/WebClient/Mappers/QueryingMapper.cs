/*
 * Builds SDK query and scroll result objects from a query result resource. All four public methods
 * follow one pattern: they return null for a null resource, then map the items either to full
 * entities or to ids, and treat a missing total item count as zero. Full entities go through the
 * entity mapper, using the minimal schemas carried in the resource's extension data. Ids go
 * through the client's LinkHelper. Query results also take the query's Skip, defaulting to zero,
 * while scroll results take the caller's offset and the resource's scroll id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.Resources.Base;
using QueryResultResource = Dortenex.M.Sdk.Resources.Base.QueryResultResource;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;
using Newtonsoft.Json.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class QueryingMapper : IQueryingMapper
    {
        private readonly IExtendedMClient _client;
        /// <summary>
        /// Turns entity resources into IEntity instances, given the schema map built by
        /// GetMinimalSchemas.
        /// </summary>
        private readonly IEntityMapper _entityMapper;

        public QueryingMapper(IExtendedMClient client, IEntityMapper mapper)
        {
            _client = client;
            _entityMapper = mapper;
        }

        /// <summary>
        /// The null check on the resource comes before the query guard, so a null resource with a
        /// null query returns null instead of throwing.
        /// </summary>
        public async Task<IEntityQueryResult> MapEntityQueryResult(QueryResultResource resource, Query query, IEntityLoadConfiguration loadConfiguration)
        {
            if (resource == null)
            {
                return null;
            }

            SdkGuard.NotNull(nameof(query), query);

            var entities = await GetEntities(resource).ConfigureAwait(false);

            var totalItems = resource.TotalItems ?? 0;
            var skip = query.Skip ?? 0;

            return new EntityQueryResult(_client, query, loadConfiguration, entities, totalItems, skip);
        }

        /// <summary>
        /// Same steps as MapEntityQueryResult, but it yields ids instead of entities and takes no
        /// load configuration.
        /// </summary>
        public async Task<IIdQueryResult> MapEntityIdQueryResult(QueryResultResource resource, Query query)
        {
            if (resource == null)
            {
                return null;
            }

            SdkGuard.NotNull(nameof(query), query);

            var entities = await GetEntityIds(resource).ConfigureAwait(false);

            var totalItems = resource.TotalItems ?? 0;
            var skip = query.Skip ?? 0;

            return new EntityIdQueryResult(_client, query, entities, totalItems, skip);
        }

        /// <summary>
        /// Scroll results need no query. The position is the offset the caller passes, and ScrollId
        /// is copied unchanged.
        /// </summary>
        public async Task<IEntityScrollResult> MapEntityScrollResult(QueryResultResource resource, long offset)
        {
            if (resource == null)
            {
                return null;
            }

            var entities = await GetEntities(resource).ConfigureAwait(false);

            var totalItems = resource.TotalItems ?? 0;

            return new EntityScrollResult(resource.ScrollId, entities, totalItems, offset);
        }

        public async Task<IIdScrollResult> MapEntityIdScrollResult(QueryResultResource resource, long offset)
        {
            if (resource == null)
            {
                return null;
            }

            var entities = await GetEntityIds(resource).ConfigureAwait(false);

            var totalItems = resource.TotalItems ?? 0;

            return new IdScrollResult(resource.ScrollId, entities, totalItems, offset);
        }

        [ExcludeFromCodeCoverage]
        private static IDictionary<string, MinimalSchema> GetMinimalSchemas(QueryResultResource resource)
        {
            var result = new Dictionary<string, MinimalSchema>();

            if (resource?.ExtensionData == null || !resource.ExtensionData.ContainsKey("minimal_schema_list"))
            {
                return result;
            }

            var array = JArray.FromObject(resource.ExtensionData["minimal_schema_list"]);
            foreach (var schemaJson in array)
            {
                var schema = schemaJson.ToObject<MinimalSchema>();
                
                result[schema.DefinitionName] = schema;
            }

            return result;
        }

        /// <summary>
        /// Items are projected lazily to their Entity resources, and the schema map is built once
        /// per result and passed in with them.
        /// </summary>
        private async Task<IList<IEntity>> GetEntities(QueryResultResource resource)
        {
            var schemas = GetMinimalSchemas(resource);
            var resources = resource.Items.Select(x => x.Entity);

            return await _entityMapper.MapEntitiesAsync(resources, schemas).ConfigureAwait(false);
        }

        /// <summary>
        /// Only each item's Link is used, and the whole sequence is converted to ids in a single
        /// LinkHelper call.
        /// </summary>
        private async Task<IList<long>> GetEntityIds(QueryResultResource resource)
        {
            var documents = resource.Items.Select(x => x.Link);

            return await _client.LinkHelper.IdsFromEntitiesAsync(documents).ConfigureAwait(false);
        }
    }
}
