using GARVIVEX.ProductSync.Common.Models.MappingConfig;
using System.Threading.Tasks;

namespace GARVIVEX.ProductSync.Common.Repository
{
    /// <summary>
    /// Mapping configuration is held per entity type, with an entity mapping for each operation
    /// within it.
    /// </summary>
    public interface IMappingConfigRepository
    {
        /// <summary>
        /// Gets the mapping configuration asynchronous.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns></returns>
        Task<MappingConfig> GetMappingConfigAsync(string entityType);

        /// <summary>
        /// Gets the operation mapping configuration asynchronous.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns></returns>
        Task<EntityMappingConfig> GetOperationMappingConfigAsync(string entityType, string operation);

        /// <summary>
        /// Gets the operation mapping configuration asynchronous.
        /// </summary>
        /// <param name="mappingConfig">The mapping configuration.</param>
        /// <param name="operation">The operation.</param>
        /// <returns></returns>
        Task<EntityMappingConfig> GetOperationMappingConfigAsync(MappingConfig mappingConfig, string operation);
    }
}
