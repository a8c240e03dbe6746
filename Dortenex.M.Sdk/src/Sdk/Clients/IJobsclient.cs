using Dortenex.M.Sdk.Contracts.Jobs;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with jobs.
    /// </summary>
    public interface IJobsclient
    {
        /// <summary>
        /// Creates a job based on the specified fetch job request.
        /// </summary>
        /// <param name="request">The request to create the fetch job from.</param>
        /// <returns>A task with result containing the unique numerical identifier of the created job.</returns>
        Task<long> CreateFetchJobAsync(IFetchJobRequest request);
    }
}
