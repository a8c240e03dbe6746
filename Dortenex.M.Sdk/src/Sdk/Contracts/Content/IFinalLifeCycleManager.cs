using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Content
{
    /// <summary>
    /// Represents a final life cycle manager.
    /// </summary>
    public interface IFinalLifeCycleManager
    {
        /// <summary>
        /// Approves the asset with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        Task ApproveAsync(long id);

        /// <summary>
        /// Archives the asset with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        Task ArchiveAsync(long id);

        /// <summary>
        /// Publishes the asset with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        Task DirectPublishAsync(long id);

        /// <summary>
        /// Performs a rejection of the asset with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        /// <param name="reason">The reason for the rejection.</param>
        Task RejectAsync(long id, string reason = null);

        /// <summary>
        /// Restores the asset to its Final life cycle status (before it was archived) with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        Task RestoreAsync(long id);

        /// <summary>
        /// Submits the asset with the provided id.
        /// </summary>
        /// <param name="id">The asset id.</param>
        Task SubmitAsync(long id);

        /// <summary>
        /// Fetches the final life cycle status id using status.
        /// </summary>
        /// <param name="status">The life cycle status</param>
        Task<long?> GetFinalLifeCycleStatusIdAsync(FinalLifeCycleStatus status);

        /// <summary>
        /// Fetches the final life cycle status id using status.
        /// </summary>
        /// <param name="status">The life cycle status</param>
        Task<long?> GetFinalLifeCycleStatusIdAsync(string status);
    }
}
