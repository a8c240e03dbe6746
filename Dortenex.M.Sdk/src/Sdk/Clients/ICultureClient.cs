using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods for retrieving information about the M CMS cultures.
    /// </summary>
    public interface ICultureClient
    {
        /// <summary>
        /// Retrieves the default culture.
        /// </summary>
        /// <returns>The default culture.</returns>
        Task<CultureInfo> GetDefaultCultureAsync();

        /// <summary>
        /// Retrieves the default culture from the cache or loads it from the server when it's
        /// not cached yet.
        /// </summary>
        /// <returns>The default culture.</returns>
        Task<CultureInfo> GetDefaultCultureCachedAsync();

        /// <summary>
        /// Retrieves all the cultures.
        /// </summary>
        /// <returns>All cultures.</returns>
        Task<IList<CultureInfo>> GetAllCulturesAsync();

        /// <summary>
        /// Retrieves the cultures from teh cache or loads them from the server when they're not cached yet.
        /// </summary>
        /// <returns>IList of CulureInfo</returns>
        Task<IList<CultureInfo>> GetAllCulturesCachedAsync();
    }
}
