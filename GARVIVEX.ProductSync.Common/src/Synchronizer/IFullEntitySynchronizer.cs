using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Results;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    /// <summary>
    /// Runs a full sync whose scope is set by the flags and date in the request.
    /// </summary>
    public interface IFullEntitySynchronizer
    {
        /// <summary>
        /// Synchronizes the entities asynchronously from Dataverse to Content Hub.
        /// </summary>
        /// <param name="synchronizerRequest">The synchronization request.</param>
        /// <returns></returns>
        Task<SyncResult> SyncEntitiesAsync(IFullEntitySynchronizerRequest synchronizerRequest);
    }
}
