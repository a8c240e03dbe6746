/*
 * Reads, lists, saves and deletes entity definitions over HTTP, and keeps an in-memory cache of
 * the mapped definitions. Most operations first ask the version checker whether the server is
 * compatible with 3.2.0.0. If it is, they use direct link lookups or batched collection queries.
 * If not, they fall back to name-based links or a full paged scan through the base class's
 * definition iterator. GetDefinitionAsync, GetDefinitionBatchedAsync and GetRangeAsync load each
 * mapped result into the cache, and the "Cached" variants read the cache first and route misses
 * through the uncached methods. DeleteAsync and updates through SaveAsync invalidate cache
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.WebClient.Caches;
using Dortenex.M.Sdk.WebClient.Extensions;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.Resources.Base;
using EntityDefinitionResource = Dortenex.M.Sdk.Resources.Base.EntityDefinitionResource;
using EntityDefinitionCollectionResource = Dortenex.M.Sdk.Resources.Base.EntityDefinitionCollectionResource;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    /// <summary>
    /// Passes the client to EntityDefinitionsClientBase. CreateEntityDefinitionIterator, used by
    /// the pre-3.2 paths of the GetManyAsync overloads, comes from that base.
    /// </summary>
    internal class EntityDefinitionsClient : EntityDefinitionsClientBase
    {
        private readonly IExtendedMClient _client;
        private readonly IEntityDefinitionMapper _mapper;
        /// <summary>
        /// Created in the constructor rather than injected, so each client instance holds its own
        /// cache and never sees entries loaded by another instance.
        /// </summary>
        private readonly IEntityDefinitionCache _cache;

        public EntityDefinitionsClient(IExtendedMClient client, IEntityDefinitionMapper mapper)
            :base(client)
        {
            _client = client;
            _mapper = mapper;
            _cache = new EntityDefinitionCache();
        }

        #region Get single EntityDefinition

        /// <summary>
        /// On 3.2+ servers the link comes from DefinitionToLinkV2Async, otherwise from
        /// DefinitionToLinkAsync; both ask for conditional members. GetDefinitionAsync turns a 404
        /// into null, so an unknown name yields null rather than an exception from this method.
        /// </summary>
        public override async Task<IEntityDefinition> GetAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            Link link;
            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 2, 0, 0)).ConfigureAwait(false))
            {
                link = await _client.LinkHelper.DefinitionToLinkV2Async(name, includeConditionalMembers: true).ConfigureAwait(false);
            }
            else
            {
                link = await _client.LinkHelper.DefinitionToLinkAsync(name, includeConditionalMembers: true).ConfigureAwait(false);
            }
            var definition = await GetDefinitionAsync(link).ConfigureAwait(false);
            return definition;
        }

        /// <summary>
        /// A miss calls GetAsync, which caches the definition it finds, so a second call with the
        /// same name is answered from the cache. A null result is not cached, so each lookup of an
        /// unknown name goes back to the server.
        /// </summary>
        public override async Task<IEntityDefinition> GetCachedAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var cacheResult = _cache.Get(name);
            if (cacheResult == null)
            {
                cacheResult = await GetAsync(name).ConfigureAwait(false);
            }

            return cacheResult;
        }

        /// <summary>
        /// On 3.2+ servers this fetches the definition directly by id. On older servers it goes
        /// through GetManyAsync with a one-element array, which scans every page of definitions.
        /// SingleOrDefault then returns null when the id is not found.
        /// </summary>
        public override async Task<IEntityDefinition> GetAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 2, 0, 0)).ConfigureAwait(false))
            {
                var definitionLink = await _client.LinkHelper.DefinitionToLinkAsync(id, includeConditionalMembers: true).ConfigureAwait(false);
                var definition = await GetDefinitionAsync(definitionLink).ConfigureAwait(false);
                return definition;
            }

            // The pre-3.2 branch of GetManyAsync does not load the cache itself, so a definition
            // found this way is not cached here.
            var definitions = await GetManyAsync(new long[] { id }).ConfigureAwait(false);
            return definitions.SingleOrDefault();
        }

        public override async Task<IEntityDefinition> GetCachedAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            var cacheResult = _cache.Get(id);
            if (cacheResult == null)
            {
                cacheResult = await GetAsync(id).ConfigureAwait(false);
            }

            return cacheResult;
        }

        #endregion

        #region GetNames

        /// <summary>
        /// Returns null when GetAsync finds no definition for the id.
        /// </summary>
        public override async Task<string> GetNameAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            var entityDefinition = await GetAsync(id).ConfigureAwait(false);
            return entityDefinition?.Name;
        }

        /// <summary>
        /// Follows the same cache-then-fetch path as GetCachedAsync(long), but returns only the
        /// name, or null when nothing is found.
        /// </summary>
        public override async Task<string> GetNameCachedAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            var cacheResult = _cache.Get(id);
            if (cacheResult == null)
            {
                cacheResult = await GetAsync(id).ConfigureAwait(false);
            }

            return cacheResult?.Name;
        }

        #endregion

        #region GetIds

        /// <summary>
        /// Resolves the whole definition through GetAsync(name) and returns its id, or null when
        /// the name is unknown.
        /// </summary>
        public override async Task<long?> GetIdAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var entityDefinition = await GetAsync(name).ConfigureAwait(false);
            return entityDefinition?.Id;
        }

        public override async Task<long?> GetIdCachedAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var cacheResult = _cache.Get(name);
            if (cacheResult == null)
            {
                cacheResult = await GetAsync(name).ConfigureAwait(false);
            }

            return cacheResult?.Id;
        }

        #endregion

        #region Get multiple EntityDefinitions

        /// <summary>
        /// On 3.2+ servers the names are fetched in batches of 25. Otherwise every page of
        /// definitions is scanned and only those whose name is requested are kept. Either way,
        /// names the server doesn't know are simply absent from the result. In the scan path,
        /// duplicate input names collapse into the set, and the output follows the server's
        /// iteration order rather than the input order.
        /// </summary>
        public override async Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<string> names)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 2, 0, 0)).ConfigureAwait(false))
            {
                return await GetDefinitionBatchedAsync(names,
                        (namesThisBatch, batchSize, includeConditionalMembers)
                            => _client.LinkHelper.DefinitionsToLinksAsync(namesThisBatch, take: batchSize, includeConditionalMembers: includeConditionalMembers))
                    .ConfigureAwait(false);
            }

            // The default string comparer is ordinal and case-sensitive, so "Asset" does not match
            // a definition named "asset" in this path.
            var namesHashSet = names.ToImmutableHashSet();

            var dict = new Dictionary<string, IEntityDefinition>(namesHashSet.Count());
            var it = CreateEntityDefinitionIterator(Defaults.Iterating.PageSize);
            while (await it.MoveNextAsync().ConfigureAwait(false))
            {
                foreach (IEntityDefinition result in it.Current.Items)
                {
                    if (namesHashSet.Contains(result.Name))
                        dict.Add(result.Name, result);
                }
            }

            return dict.Values.ToList();
        }

        /// <summary>
        /// Cache hits are added in input order, then all misses are fetched in one GetManyAsync
        /// call and appended, so the output lists cached definitions first. Example: input [A, B,
        /// A] with only A cached gives [A, A, B]. The duplicate hit is kept, while repeated misses
        /// collapse in the set.
        /// </summary>
        public override async Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<string> names)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            HashSet<string> missingDefintionNames = null;
            var result = new List<IEntityDefinition>(names.Count());

            foreach (var name in names)
            {
                var cacheResult = _cache.Get(name);
                if (cacheResult != null)
                {
                    result.Add(cacheResult);
                }
                else
                {
                    // The set is allocated only on the first miss. When every name is cached, the
                    // method makes no server call at all.
                    missingDefintionNames = missingDefintionNames ?? new HashSet<string>(StringComparer.Ordinal);
                    missingDefintionNames.Add(name);
                }
            }

            if (missingDefintionNames != null)
            {
                var missingDefintions = await GetManyAsync(missingDefintionNames).ConfigureAwait(false);
                result.AddRange(missingDefintions);
            }

            return result;
        }

        /// <summary>
        /// Mirrors the name overload. In the scan path, result.Id.Value relies on every definition
        /// returned by the server carrying an id.
        /// </summary>
        public override async Task<IList<IEntityDefinition>> GetManyAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 2, 0, 0)).ConfigureAwait(false))
            {
                return await GetDefinitionBatchedAsync(ids,
                    (idsThisBatch, batchSize, includeConditionalMembers)
                        => _client.LinkHelper.DefinitionsToLinksAsync(idsThisBatch, take: batchSize, includeConditionalMembers: includeConditionalMembers))
                    .ConfigureAwait(false);
            }

            var idHashSet = ids.ToImmutableHashSet();

            var dict = new Dictionary<long, IEntityDefinition>(idHashSet.Count());
            var it = CreateEntityDefinitionIterator(Defaults.Iterating.PageSize);
            while (await it.MoveNextAsync().ConfigureAwait(false))
            {
                foreach (IEntityDefinition result in it.Current.Items)
                {
                    if (idHashSet.Contains(result.Id.Value))
                        dict.Add(result.Id.Value, result);
                }
            }

            return dict.Values.ToList();
        }

        /// <summary>
        /// Same hit-then-miss order as the name overload. Cached definitions come first, then the
        /// fetched ones, and a duplicate cached id appears once for each time it is requested.
        /// </summary>
        public override async Task<IList<IEntityDefinition>> GetManyCachedAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            HashSet<long> missingDefintionIds = null;
            var result = new List<IEntityDefinition>(ids.Count());

            foreach (var id in ids)
            {
                var cacheResult = _cache.Get(id);
                if (cacheResult != null)
                {
                    result.Add(cacheResult);
                }
                else
                {
                    // The set is created only on the first miss, so an all-hit call never reaches
                    // GetManyAsync.
                    missingDefintionIds = missingDefintionIds ?? new HashSet<long>();
                    missingDefintionIds.Add(id);
                }
            }

            if (missingDefintionIds != null)
            {
                var missingDefintions = await GetManyAsync(missingDefintionIds).ConfigureAwait(false);
                result.AddRange(missingDefintions);
            }

            return result;
        }

        /// <summary>
        /// Builds an id-to-name map. The indexer assignment overwrites instead of throwing, so
        /// repeated definitions for one id collapse into a single entry. Ids the server doesn't
        /// know are left out.
        /// </summary>
        public override async Task<IDictionary<long, string>> GetNamesAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            var definitions = await GetManyAsync(ids).ConfigureAwait(false);

            var nameMap = new Dictionary<long, string>(definitions.Count);
            foreach (var definition in definitions)
            {
                nameMap[definition.Id.Value] = definition.Name;
            }

            return nameMap;
        }

        /// <summary>
        /// Combines cached and fetched definitions before building the map. An id requested twice,
        /// or found both ways, ends up as a single key.
        /// </summary>
        public override async Task<IDictionary<long, string>> GetNamesCachedAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            HashSet<long> missingDefintionIds = null;
            var definitions = new List<IEntityDefinition>(ids.Count());

            foreach (var id in ids)
            {
                var cacheResult = _cache.Get(id);
                if (cacheResult != null)
                {
                    definitions.Add(cacheResult);
                }
                else
                {
                    missingDefintionIds = missingDefintionIds ?? new HashSet<long>();
                    missingDefintionIds.Add(id);
                }
            }

            if (missingDefintionIds != null)
            {
                var missingDefintions = await GetManyAsync(missingDefintionIds).ConfigureAwait(false);
                definitions.AddRange(missingDefintions);
            }

            var result = new Dictionary<long, string>(definitions.Count);
            foreach (var definition in definitions)
            {
                result[definition.Id.Value] = definition.Name;
            }

            return result;
        }

        /// <summary>
        /// The map uses OrdinalIgnoreCase, so callers can look up "Asset" or "asset". If two
        /// definitions differ only in case, the one that comes later in GetManyAsync's result wins.
        /// </summary>
        public override async Task<IDictionary<string, long>> GetIdsAsync(IEnumerable<string> names)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            var definitions = await GetManyAsync(names).ConfigureAwait(false);

            var idMap = new Dictionary<string, long>(definitions.Count, StringComparer.OrdinalIgnoreCase);
            foreach (var definition in definitions)
            {
                idMap[definition.Name] = definition.Id.Value;
            }

            return idMap;
        }

        /// <summary>
        /// Unlike GetIdsAsync, both the missing-name set and the result map here use the default
        /// case-sensitive comparer.
        /// </summary>
        public override async Task<IDictionary<string, long>> GetIdsCachedAsync(IEnumerable<string> names)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            HashSet<string> missingDefintionNames = null;
            var definitions = new List<IEntityDefinition>(names.Count());

            foreach (var name in names)
            {
                var cacheResult = _cache.Get(name);
                if (cacheResult != null)
                {
                    definitions.Add(cacheResult);
                }
                else
                {
                    missingDefintionNames = missingDefintionNames ?? new HashSet<string>();
                    missingDefintionNames.Add(name);
                }
            }

            if (missingDefintionNames != null)
            {
                var missingDefintions = await GetManyAsync(missingDefintionNames).ConfigureAwait(false);
                definitions.AddRange(missingDefintions);
            }

            var result = new Dictionary<string, long>(definitions.Count);
            foreach (var definition in definitions)
            {
                result[definition.Name] = definition.Id.Value;
            }

            return result;
        }

        /// <summary>
        /// The ids follow the order of GetManyAsync's result, not the order of the names passed in,
        /// and unknown names are dropped. Positions therefore can't be matched back to the input.
        /// </summary>
        [Obsolete]
        public override async Task<IList<long>> GetManyIdsAsync(IEnumerable<string> names)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            var definitions = await GetManyAsync(names).ConfigureAwait(false);
            return definitions.Select(x => x.Id.Value).ToList();
        }

        #endregion

        #region GetRange

        /// <summary>
        /// Fetches a single skip/take page, maps it, caches every item and wraps the result with
        /// the server's total. A missing TotalItems becomes 0. Example: skip=50, take=25 returns at
        /// most 25 items, starting from the 51st definition.
        /// </summary>
        public override async Task<IEntityDefinitionQueryResult> GetRangeAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take)
        {
            SdkGuard.NotNegative(nameof(skip), skip);
            SdkGuard.NotNegative(nameof(take), take);

            var resource = await GetDefinitionsSkipTake(skip, take).ConfigureAwait(false);
            var items = await _mapper.MapEntityDefinitionsAsync(resource).ConfigureAwait(false);
            foreach (var item in items)
            {
                _cache.Load(item);
            }

            return new EntityDefinitionQueryResult(_client, items,
                resource.TotalItems.GetValueOrDefault(), skip);
        }

        /// <summary>
        /// Built on GetRangeAsync, so it also loads every definition on the page into the cache,
        /// even though only the ids are returned.
        /// </summary>
        public override async Task<IIdQueryResult> GetRangeIdsAsync(long skip = Defaults.Definitions.Skip, long take = Defaults.Definitions.Take)
        {
            SdkGuard.NotNegative(nameof(skip), skip);
            SdkGuard.NotNegative(nameof(take), take);

            var result = await GetRangeAsync(skip, take).ConfigureAwait(false);
            return new EntityDefinitionIdQueryResult(_client,
                result.Items.Select(x => x.Id.Value),
                result.TotalNumberOfResults,
                skip);
        }

        #endregion

        #region Delete

        /// <summary>
        /// On 3.2+ servers this deletes through the id link and invalidates the id key. On older
        /// servers it resolves the name with GetNameAsync, which scans every page, and then
        /// delegates to DeleteAsync(string).
        /// </summary>
        public override async Task DeleteAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            if (await _client.VersionChecker.IsCompatibleAsync(new FileVersion(3, 2, 0, 0)).ConfigureAwait(false))
            {
                var definitionLink = await _client.LinkHelper.DefinitionToLinkAsync(id).ConfigureAwait(false);

                var definitions = await _client.Raw.DeleteAsync(definitionLink.Uri).ConfigureAwait(false);
                await definitions.HandleErrors().ConfigureAwait(false);
                // Reached only after HandleErrors returns for the response, and only the id key is
                // invalidated here.
                _cache.Invalidate(id);

                return;
            }
            var entityDefinitionName = await GetNameAsync(id).ConfigureAwait(false);
            await this.DeleteAsync(entityDefinitionName).ConfigureAwait(false);
        }

        /// <summary>
        /// Invalidates only the name key. The id key is left to the id overload, which on 3.2+
        /// servers invalidates by id instead.
        /// </summary>
        public override async Task DeleteAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var definitionLink = await _client.LinkHelper.DefinitionToLinkAsync(name).ConfigureAwait(false);

            var r = await _client.Raw.DeleteAsync(definitionLink.Uri).ConfigureAwait(false);
            await r.HandleErrors().ConfigureAwait(false);
            _cache.Invalidate(name);
        }

        #endregion

        /// <summary>
        /// IsNew selects the request. A new definition is POSTed to the collection link, and an
        /// existing one is PUT to its name-based link. The same mapped JSON body is sent in both
        /// cases.
        /// </summary>
        public override async Task<long> SaveAsync(IEntityDefinition entityDefinition)
        {
            SdkGuard.NotNull(nameof(entityDefinition), entityDefinition);

            var definitionResource = await _mapper.MapEntityDefinitionAsync(entityDefinition).ConfigureAwait(false);
            var content = new JsonContent(definitionResource);

            HttpResponseMessage response;
            if (entityDefinition.IsNew)
            {
                var link = await _client.LinkHelper.DefinitionsToLinksAsync().ConfigureAwait(false);
                response = await _client.Raw.PostAsync(link.Uri, content).ConfigureAwait(false);
            }
            else
            {
                var link = await _client.LinkHelper.DefinitionToLinkAsync(entityDefinition.Name).ConfigureAwait(false);
                response = await _client.Raw.PutAsync(link.Uri, content).ConfigureAwait(false);
            }

            await response.HandleErrors().ConfigureAwait(false);

            long id;
            if (entityDefinition.IsNew)
            {
                // The create request returns no id that is read here, so the definition is fetched
                // back by name. Because that goes through GetDefinitionAsync, it also loads the
                // new definition into the cache. A null id, such as after a 404, becomes an
                // InternalException.
                var newId = await GetIdAsync(entityDefinition.Name).ConfigureAwait(false);
                if (!newId.HasValue)
                    throw new InternalException("Expected a valid id, but it was null.");
                id = newId.Value;
            }
            else
            {
                // Existing definitions must already carry an id. Only the id key is invalidated,
                // so a cache entry stored under the name may still hold the version from before
                // the update.
                id = entityDefinition.Id.Value;
                _cache.Invalidate(id);
            }

            return id;
        }

        /// <summary>
        /// Builds the collection link from skip and take, with true as the third argument. It
        /// checks the response with HandleErrors and reads the body as a collection resource,
        /// leaving mapping and caching to GetRangeAsync.
        /// </summary>
        private async Task<EntityDefinitionCollectionResource> GetDefinitionsSkipTake(long skip, long take)
        {
            var link = await _client.LinkHelper.DefinitionsToLinksAsync(skip, take, true).ConfigureAwait(false);
            var response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);

            return await response.Content.ReadAsJsonAsync<EntityDefinitionCollectionResource>().ConfigureAwait(false);
        }

        /// <summary>
        /// Checks for 404 before HandleErrors, so a missing definition returns null instead of
        /// going through error handling. Other responses are checked by HandleErrors, then
        /// deserialized, mapped and loaded into the cache.
        /// </summary>
        private async Task<IEntityDefinition> GetDefinitionAsync(Link link)
        {
            var response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(false);
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return null;
            }

            await response.HandleErrors().ConfigureAwait(false);

            var resource = await response.Content.ReadAsJsonAsync<EntityDefinitionResource>().ConfigureAwait(false);
            var result = await _mapper.MapEntityDefinitionAsync(resource).ConfigureAwait(false);
            _cache.Load(result);
            return result;
        }

        /// <summary>
        /// Works for both names and ids: linkFactory turns one batch of keys into a collection
        /// link. Input is split into batches of 25 with take=25, so each request can return the
        /// whole batch. Example: 60 names make batches of 25, 25 and 10, so three GET requests.
        /// Resources from all batches are mapped in one call and each result is cached.
        /// </summary>
        private async Task<IList<IEntityDefinition>> GetDefinitionBatchedAsync<T>(IEnumerable<T> definitionsToFetch, Func<IEnumerable<T>, int, bool, Task<Link>> linkFactory)
        {
            // Count() enumerates the input once and Batch enumerates it again. An empty input
            // returns before any request is made.
            var length = definitionsToFetch.Count();

            if (length == 0)
            {
                return Array.Empty<IEntityDefinition>();
            }

            var resources = new List<EntityDefinitionResource>(length);
            foreach (var definitionsThisBatch in definitionsToFetch.Batch(25))
            {
                var link = await linkFactory(definitionsThisBatch, 25, true).ConfigureAwait(false);

                var response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(false);
                await response.HandleErrors().ConfigureAwait(false);

                var definitionsBatch = await response.Content.ReadAsJsonAsync<EntityDefinitionCollectionResource>().ConfigureAwait(false);
                resources.AddRange(definitionsBatch.Items);
            }

            var result = await _mapper.MapEntityDefinitionsAsync(resources).ConfigureAwait(false);
            foreach (var item in result)
            {
                _cache.Load(item);
            }

            return result;
        }
    }
}
