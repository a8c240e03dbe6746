/*
 * Wraps a process-wide MemoryCache for values of type T. The static cache and lock exist once per
 * type argument, so CacheHelper<Regex> and CacheHelper<string> keep separate entries even under
 * equal keys. Get yields the type's default on a miss.
 */
using System;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace GARVIVEX.ImageProxy.Helpers
{
    public class CacheHelper<T>
    {
        private static readonly MemoryCache Cache = new(new MemoryCacheOptions());

        private static readonly object CacheLock = new();

        public static T Get(object key)
        {
            return Cache.TryGetValue<T>(key, out var result) ? result : default;
        }

        public static void Set(object key, T value, TimeSpan? expiration = default)
        {
            lock (CacheLock)
            {
                if (Cache.Get(key) == null)
                {
                    Cache.CreateEntry(key);
                }

                // With no expiration the entry has no time limit and stays until replaced or
                // evicted.
                if (expiration == null)
                {
                    Cache.Set(key, value);
                }
                else
                {
                    Cache.Set(key, value, expiration.Value);
                }
            }
        }
    }
}
