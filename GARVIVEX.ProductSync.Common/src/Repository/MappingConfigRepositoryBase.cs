/*
 * Finds the mapping for one operation: subclasses load a MappingConfig per entity type, and this
 * base class indexes its operations by type name.
 */
using System.Linq;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Models.MappingConfig;

namespace GARVIVEX.ProductSync.Common.Repository
{
    public abstract class MappingConfigRepositoryBase : IMappingConfigRepository
    {
        public abstract Task<MappingConfig> GetMappingConfigAsync(string entityType);

        public async Task<EntityMappingConfig> GetOperationMappingConfigAsync(string entityType,
            string operation)
        {
            var mappingConfig = await this.GetMappingConfigAsync(entityType);

            var result = await this.GetOperationMappingConfigAsync(mappingConfig, operation);

            return result;
        }

        public Task<EntityMappingConfig> GetOperationMappingConfigAsync(MappingConfig mappingConfig,
            string operation)
        {
            // Each name in each operation's Types becomes a key: Types ["create","update"] and
            // ["delete"] give three keys, and a name repeated across operations makes ToDictionary
            // throw.
            var results = mappingConfig.Operations
                .SelectMany(o => o.Types, (c, t) => new {Type = t, Config = c})
                .ToDictionary(p => p.Type, p => p.Config);

            // Only the argument is lower-cased, so Types must be written in lower case; an unknown
            // name throws KeyNotFoundException.
            var result = results[operation.ToLower()].Config;

            // The file-level DataSource overwrites any DataSource on the returned object.
            result.DataSource = mappingConfig.DataSource;

            return Task.FromResult(result);
        }
    }
}
