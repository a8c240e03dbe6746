using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Each value has an uncached and a cached method; the cached ones may return stale data.
    /// </summary>
    public interface ICultureLoader
    {
        /// <summary>
        /// Gets the default culture.
        /// </summary>
        /// <returns></returns>
        Task<CultureInfo> GetDefaultCultureAsync();

        /// <summary>
        /// Gets the default culture.
        /// </summary>
        /// <returns></returns>
        Task<CultureInfo> GetDefaultCultureCachedAsync();

        /// <summary>
        /// Gets all cultures.
        /// </summary>
        /// <returns></returns>
        Task<CultureInfo[]> GetAllCulturesAsync();

        /// <summary>
        /// Gets all cultures. The result can be cached.
        /// </summary>
        /// <returns></returns>
        Task<CultureInfo[]> GetAllCulturesCachedAsync();

    }
}
