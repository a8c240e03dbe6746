/*
 * Loads, saves and deletes entities through the web API. Reads are written as LINQ queries and run
 * by the querying client, and Single reduces a result to one entity or null. Saves send new
 * entities as a POST to the entities collection and existing ones as a PUT of their changed
 * values, then mark the entity clean. Writes and deletes resolve URIs through the link helper and
 * pass each response to HandleErrors.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class EntitiesClient : EntitiesClientBase
    {
        private readonly IExtendedMClient _client;
        private readonly IEntityMapper _mapper;

        public EntitiesClient(IExtendedMClient client, IEntityMapper entityMapper) : base(client)
        {
            _client = client;
            _mapper = entityMapper;
        }

        public override async Task<IEntity> GetAsync(long id, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidId(nameof(id), id);
            // Matching on Id should give at most one entity. Single turns zero results into null
            // and more than one into an InternalException.
            var query = Query.CreateQuery(entities =>
                from e in entities
                where e.Id == id
                select e);
            return Single(await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false));
        }

        public override async Task<IEntity> GetAsync(string identifier, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(identifier), identifier);
            var query = Query.CreateQuery(entities =>
                from e in entities
                where e.Identifier == identifier
                select e);
            return Single(await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false));
        }

        public override async Task<IList<IEntity>> GetManyAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            // Unlike GetAsync, the items are returned as they are. Ids with no matching entity are
            // simply absent, so the list can be shorter than ids.
            var query = Query.CreateQuery(entities => from e in entities where e.Id.In(ids) select e);
            return (await _client.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false)).Items;
        }

        public override async Task<long> SaveAsync(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);
            long id;

            // IsNew picks the path. A new entity gets its id from the server's Location header,
            // while an existing one keeps entity.Id, whose Value must be set.
            if (entity.IsNew)
                id = await CreateEntityAsync(entity).ConfigureAwait(false);
            else
            {
                await UpdateEntityAsync(entity).ConfigureAwait(false);
                id = entity.Id.Value;
            }

            // MarkClean runs only after the create or update returned without throwing, so a
            // failed save leaves the entity dirty. It must stay after the request because
            // UpdateEntityAsync reads the dirty values.
            entity.MarkClean();
            return id;
        }
        public override async Task DeleteAsync(long entityId)
        {
            SdkGuard.ValidId(nameof(entityId), entityId);
            var link = await _client.LinkHelper.EntityToLinkAsync(entityId).ConfigureAwait(false);
            var response = await _client.Raw.DeleteAsync(link.Uri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        private async Task<long> CreateEntityAsync(IEntity entity)
        {
            var link = await _client.LinkHelper.EntitiesLinkAsync().ConfigureAwait(false);
            var resource = await _mapper.ToResourceAsync(entity).ConfigureAwait(false);

            var response = await _client.Raw.PostAsync(link.Uri, new JsonContent(resource)).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);

            // The new entity's id is only available from the Location header, so a successful
            // response without one is treated as an error.
            if (response.Headers.Location == null)
                throw new WebApiException("Unable to extract location header from response.", response.StatusCode);

            // The link helper extracts the id from the location URI. A null result means no id
            // could be read from it.
            var newId = await _client.LinkHelper.IdFromEntityAsync((Link)response.Headers.Location).ConfigureAwait(false);
            if (newId == null)
                throw new InternalException("Unable to extract entity id from location header.");
            return newId.Value;
        }

        private async Task UpdateEntityAsync(IEntity entity)
        {
            CultureInfo cultures = null;
            // With exactly one culture, for example an entity loaded only for en-US, the link is
            // scoped to that culture. With zero or several cultures, null is passed.
            if (entity.Cultures.Count == 1)
                cultures = entity.Cultures.First();

            var link = await _client.LinkHelper.EntityToLinkAsync(entity.Id.Value, cultures).ConfigureAwait(false);
            // Only the dirty values are mapped, so the PUT carries the changes rather than the
            // whole entity.
            var resource = await _mapper.MapDirtiesToResourceAsync(entity).ConfigureAwait(false);

            var response = await _client.Raw.PutAsync(link.Uri, new JsonContent(resource)).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        private static IEntity Single(IEntityQueryResult result)
        {
            // The decision uses TotalNumberOfResults, the count reported in the result, not
            // Items.Count. A count of 1 returns Items[0], and anything above 1 throws.
            if (result.TotalNumberOfResults == 0)
                return null;

            if (result.TotalNumberOfResults == 1)
                return result.Items[0];

            throw new InternalException("Server returned multiple entities, when only one was expected. This should not happen.");
        }        
    }
}
