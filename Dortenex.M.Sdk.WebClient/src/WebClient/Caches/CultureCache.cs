/*
 * Keeps the culture list in a private in-memory cache under one fixed key. LoadCache stores the
 * array with an expiry read from WebDefaults.CulturesCache at the moment of loading, so changing
 * those settings affects only later loads. GetCachedCultures reads the array back and yields null
 * before the first load or once the entry has expired.
 */
using Microsoft.Extensions.Caching.Memory;
using Dortenex.M.Sdk.Utilities;
using System.Globalization;

namespace Dortenex.M.Sdk.WebClient.Caches
{
    internal class CultureCache
    {
        const string _cacheKey = "cultures";
        private readonly MemoryCache _cache;

        internal CultureCache()
        {
            _cache = new MemoryCache(new MemoryCacheOptions());
        }

        internal void LoadCache(CultureInfo[] cultures)
        {
            SdkGuard.NotNull(_cacheKey, cultures);

            MemoryCacheEntryOptions cacheOptions = new MemoryCacheEntryOptions();
            // Sliding expiry restarts the timer on each read; absolute expiry drops the entry the
            // set duration after loading, 5 seconds by default.
            if (WebDefaults.CulturesCache.SlidingExpiration)
            {
                cacheOptions.SetSlidingExpiration(WebDefaults.CulturesCache.CacheDuration);
            }
            else
            {
                cacheOptions.SetAbsoluteExpiration(WebDefaults.CulturesCache.CacheDuration);
            }

            _cache.Set(_cacheKey, cultures, cacheOptions);
            if (Diagnostics.DiagnosticsClient.LogCaching)
            {
                Diagnostics.DiagnosticsClient.Logger.Debug(() => "Cultures were stored in the cache.");
            }
        }

        internal CultureInfo[] GetCachedCultures()
        {
            return _cache.Get<CultureInfo[]>(_cacheKey);
        }
    }
}
