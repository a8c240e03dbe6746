using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods for bundling and exporting packages.
    /// </summary>
    public interface IPackageClient
    {
        /// <summary>
        /// Gets the possible options that are available for exporting packages.
        /// </summary>
        /// <param name="culture">Specifies the culture to present the labels of the options in.</param>
        /// <returns>The possible export options that can be provided to an persist call.</returns>
        Task<IDictionary<string, string>> GetExportOptionsAsync(CultureInfo culture = null);

        /// <summary>
        /// Exports a package.
        /// </summary>
        /// <param name="toExport">The mapping of the reference names and modes.</param>
        /// <param name="includeSystemOwned">A flag indicating whether system owned entities should be included in the package.</param>
        /// <param name="since">An optional timestamp in utc determining from which time to export since.</param>
        /// <returns>A task that when awaited will return the ID of the created job.</returns>
        Task<long> ExportAsync(IEnumerable<string> toExport, bool includeSystemOwned = true, System.DateTime? since = null);
    }
}
