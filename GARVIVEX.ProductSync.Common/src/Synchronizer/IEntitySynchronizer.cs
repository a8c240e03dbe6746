using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Results;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Synchronizer
{
    /// <summary>
    /// Syncs or deletes one mapped entity, and each call reports its outcome through a SyncResult.
    /// </summary>
    public interface IEntitySynchronizer
    {
        /// <summary>
        /// Synchronizes the entity asynchronous.
        /// </summary>
        /// <param name="productEntity">The product entity.</param>
        /// <returns></returns>
        Task<SyncResult> SyncEntityAsync(IMappedEntity productEntity);

        /// <summary>
        /// Deletes the entity asynchronous.
        /// </summary>
        /// <param name="mappedEntity">The mapped entity.</param>
        /// <returns></returns>
        Task<SyncResult> DeleteEntityAsync(IMappedEntity mappedEntity);

        /// <summary>
        /// Deletes the relation asynchronous.
        /// </summary>
        /// <param name="mappedEntity">The mapped entity.</param>
        /// <returns></returns>
        Task<SyncResult> DeleteRelationAsync(IMappedEntity mappedEntity);

        /// <summary>
        /// Deletes the translation asynchronous.
        /// </summary>
        /// <param name="mappedEntity">The mapped entity.</param>
        /// <returns></returns>
        Task<SyncResult> DeleteTranslationAsync(IMappedEntity mappedEntity);
    }
}
