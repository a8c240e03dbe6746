/*
 * Loads mapping configuration from JSON files on disk, one file per entity type; the base class
 * then picks the entry for an operation. Each call reads and deserializes the file again.
 */
using System.IO;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Models.MappingConfig;
using Newtonsoft.Json;

namespace GARVIVEX.ProductSync.Common.Repository
{
    public class LocalMappingConfigRepository : MappingConfigRepositoryBase
    {
        private readonly string baseDirectory;

        public LocalMappingConfigRepository(string baseDirectory)
        {
            this.baseDirectory = baseDirectory;
        }

        public override async Task<MappingConfig> GetMappingConfigAsync(string entityType)
        {
            string jsonConfig;
            try
            {
                // For entity type product this reads
                // baseDirectory/Mappings/product-mapping-config.json.
                jsonConfig = await File.ReadAllTextAsync(
                    Path.Combine(this.baseDirectory, "Mappings", entityType + "-mapping-config.json"));
            }
            catch (FileNotFoundException exception)
            {
                // Rethrown with the entity type in the message and the original kept as inner
                // exception; a missing Mappings folder raises DirectoryNotFoundException, which is
                // not caught here.
                throw new FileNotFoundException(
                    "Can't load mapping config file for '" + entityType + "'." + System.Environment.NewLine +
                    exception.Message, exception);
            }

            return await Task.FromResult(JsonConvert.DeserializeObject<MappingConfig>(jsonConfig));
        }
    }
}
