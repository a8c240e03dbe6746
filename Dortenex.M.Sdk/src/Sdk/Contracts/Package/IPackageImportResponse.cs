using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Package
{
    /// <summary>
    /// Represents the import response
    /// </summary>
    public interface IPackageImportResponse
    {
        /// <summary>
        /// Gets the id of the fetch job
        /// </summary>
        long FetchJobId { get; }

        /// <summary>
        /// Gets the id of the import job
        /// </summary>
        long? ImportJobId { get; }

        /// <summary>
        /// Waits for the fetch job to finish
        /// </summary>
        Task WaitForFetchAsync(TimeSpan timeout, TimeSpan? pollingInterval = null);

        /// <summary>
        /// Waits for the import to finish
        /// </summary>
        Task WaitForImportAsync(TimeSpan timeout, TimeSpan? pollingInterval = null);
    }
}
