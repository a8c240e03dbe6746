/*
 * Caches entity definitions in a private in-memory cache, storing each one twice, under its
 * lowercased name and under its numeric id, so either key finds it. Load writes both entries with
 * an expiry from WebDefaults.DefinitionCache; each Get overload reads one entry and returns null
 * on a miss. Each Invalidate overload first looks the definition up to learn its other key, then
 * removes both entries, and does nothing when the definition is not cached.
 */
using Microsoft.Extensions.Caching.Memory;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Caches
{
    internal class EntityDefinitionCache : IEntityDefinitionCache
    {
        private readonly MemoryCache _cache;

        internal EntityDefinitionCache()
        {
            _cache = new MemoryCache(new MemoryCacheOptions());
        }

        public void Load(IEntityDefinition entityDefinition)
        {
            SdkGuard.NotNull(nameof(entityDefinition), entityDefinition);

            MemoryCacheEntryOptions cacheOptions = new MemoryCacheEntryOptions();
            if (WebDefaults.DefinitionCache.SlidingExpiration)
            {
                cacheOptions.SetSlidingExpiration(WebDefaults.DefinitionCache.CacheDuration);
            }
            else
            {
                cacheOptions.SetAbsoluteExpiration(WebDefaults.DefinitionCache.CacheDuration);
            }

            // The name key is a string and the id key a boxed long, so they never collide: Name
            // "M.Asset" with Id 42 is stored under "m.asset" and under 42. Loading the same
            // definition again overwrites both entries and restarts their expiry.
            _cache.Set(GetNameCacheKey(entityDefinition.Name), entityDefinition, cacheOptions);
            _cache.Set(entityDefinition.Id, entityDefinition, cacheOptions);

            if (Diagnostics.DiagnosticsClient.LogCaching)
            {
                Diagnostics.DiagnosticsClient.Logger.Debug(() => $"Entity definition '{entityDefinition.Name}' (id = {entityDefinition.Id}) was stored in the cache.");
            }
        }

        public IEntityDefinition Get(string definitionName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definitionName), definitionName);
            return _cache.Get<IEntityDefinition>(GetNameCacheKey(definitionName));
        }

        public IEntityDefinition Get(long id)
        {
            SdkGuard.ValidId(nameof(id), id);
            return _cache.Get<IEntityDefinition>(id);
        }

        public void Invalidate(string definitionName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(definitionName), definitionName);
            // The cached definition supplies the id needed to remove the second entry.
            var def = Get(definitionName);

            if (def != null)
            {
                _cache.Remove(GetNameCacheKey(definitionName));
                _cache.Remove(def.Id);

                if (Diagnostics.DiagnosticsClient.LogCaching)
                {
                    Diagnostics.DiagnosticsClient.Logger.Debug(() => $"Entity definition '{def.Name}' (id = {def.Id}) was invalidated from cache.");
                }
            }
        }

        public void Invalidate(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            var def = Get(id);
            if (def != null)
            {
                _cache.Remove(GetNameCacheKey(def.Name));
                _cache.Remove(id);

                if (Diagnostics.DiagnosticsClient.LogCaching)
                {
                    Diagnostics.DiagnosticsClient.Logger.Debug(() => $"Entity definition '{def.Name}' (id = {def.Id}) was invalidated from cache.");
                }
            }
        }

        /// <summary>
        /// Lowercasing with the invariant culture makes name lookups case-insensitive, so "M.ASSET"
        /// and "m.asset" reach the same entry.
        /// </summary>
        private static string GetNameCacheKey(string definitionName)
        {
            return definitionName.ToLowerInvariant();
        }
    }
}
