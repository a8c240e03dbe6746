/*
 * Asynchronous contract for getting the default culture and the list of all cultures, each in a
 * plain and a Cached-named form.
 */
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Utilities
{
    public interface ICultureLoader
    {
        /// <summary>
        /// Gets the default culture.
        /// </summary>
        Task<CultureInfo> GetDefaultCultureAsync();

        Task<CultureInfo> GetDefaultCultureCachedAsync();

        Task<CultureInfo[]> GetAllCulturesAsync();

        Task<CultureInfo[]> GetAllCulturesCachedAsync();
    }
}
