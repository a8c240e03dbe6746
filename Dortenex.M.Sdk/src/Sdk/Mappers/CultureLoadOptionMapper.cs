using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Utilities;
using ICultureLoader = Dortenex.M.Sdk.Utilities.ICultureLoader;

namespace Dortenex.M.Sdk.Mappers
{
    /// <summary>
    /// Utility methods for <see cref="ICultureLoadOption"/> instances.
    /// </summary>
    public static class CultureLoadOptionMapper
    {
        /// <summary>
        /// Converts the culture load option to an <see cref="Array"/> of <see cref="CultureInfo"/> instances asynchronously.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="loader">The loader.</param>
        /// <returns>An <see cref="Array"/> of <see cref="CultureInfo"/> instances.</returns>
        public static async Task<CultureInfo[]> ToCultureArrayAsync(ICultureLoadOption options, ICultureLoader loader)
        {
            // A null option yields no cultures instead of failing.
            if (options == null)
            {
                return Array.Empty<CultureInfo>();
            }

            CultureInfo[] result;
            switch (options.LoadOption)
            {
                case LoadOption.All:
                    // The loader is required only for All and Default; Custom and unknown options
                    // never touch it.
                    SdkGuard.NotNull(nameof(loader), loader);
                    result = await loader.GetAllCulturesCachedAsync().ConfigureAwait(false);
                    break;

                case LoadOption.Default:
                    SdkGuard.NotNull(nameof(loader), loader);
                    var culture = await loader.GetDefaultCultureCachedAsync().ConfigureAwait(false);
                    // Always a one-element array, even if the loader returns a null culture.
                    result = new[] { culture };
                    break;

                case LoadOption.Custom:
                    // The given cultures are copied into a new array, and a null list gives an
                    // empty result.
                    result = options.Cultures == null ? Array.Empty<CultureInfo>() : options.Cultures.ToArray();
                    break;

                default:
                    // None, and any value not listed above, load no cultures.
                    result = Array.Empty<CultureInfo>();
                    break;
            }

            return result;
        }
    }
}
