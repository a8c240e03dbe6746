/*
 * Forwards each culture query to the injected loader unchanged: the plain methods and the Cached
 * variants map one to one onto the loader's methods with the same names, so any fetching or
 * caching behavior belongs to the loader.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class CultureClient : ICultureClient
    {
        private readonly ICultureLoader _cultureLoader;

        public CultureClient(ICultureLoader cultureLoader)
        {
            // Rejects a null loader up front, so the forwarding methods need no null check of
            // their own.
            SdkGuard.NotNull(nameof(cultureLoader), cultureLoader);

            _cultureLoader = cultureLoader;
        }

        public async Task<IList<CultureInfo>> GetAllCulturesAsync()
        {
            return await _cultureLoader.GetAllCulturesAsync().ConfigureAwait(false);
        }

        public async Task<IList<CultureInfo>> GetAllCulturesCachedAsync()
        {
            return await _cultureLoader.GetAllCulturesCachedAsync().ConfigureAwait(false);
        }

        public async Task<CultureInfo> GetDefaultCultureAsync()
        {
            return await _cultureLoader.GetDefaultCultureAsync().ConfigureAwait(false);
        }

        public async Task<CultureInfo> GetDefaultCultureCachedAsync()
        {
            return await _cultureLoader.GetDefaultCultureCachedAsync().ConfigureAwait(false);
        }
    }
}
