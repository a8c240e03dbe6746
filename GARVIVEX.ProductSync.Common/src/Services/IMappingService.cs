using GARVIVEX.ProductSync.Common.Models;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Services
{
    /// <summary>
    /// Turns source records into mapped entities and resolves the identifier that matches them to
    /// targets.
    /// </summary>
    public interface IMappingService
    {
        /// <summary>
        /// Maps a Product or Product Variant payload to a Mapped Entity using the mapping provided in the configuration.
        /// </summary>
        /// <param name="dataverseEntity">The dataverse entity.</param>
        /// <returns></returns>
        Task<MappedEntity> MapDataverseEntityAsync(DataverseEntity dataverseEntity);

        /// <summary>
        /// Gets the name of the target identifier from the mapped entity.
        /// </summary>
        /// <param name="mappedEntity">The mapped entity.</param>
        /// <param name="operation">The operation.</param>
        /// <returns></returns>
        Task<string> GetTargetIdentifierName(IMappedEntity mappedEntity, string operation);
    }
}
