/*
 * Loads an entity type's mapping configuration as JSON from Azure Blob Storage and deserializes it
 * into a MappingConfig. The connection string is kept from construction. Each call builds its own
 * service and container clients, downloads the whole blob and decodes it as UTF-8 before Json.NET
 * reads it, so nothing is cached between lookups.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Models.MappingConfig;
using Azure.Storage.Blobs;
using Newtonsoft.Json;

namespace GARVIVEX.ProductSync.Common.Repository
{
    public class BlobMappingConfigRepository : MappingConfigRepositoryBase
    {
        private readonly string configStorageConnectionString;

        public BlobMappingConfigRepository(string configStorageConnectionString)
        {
            this.configStorageConnectionString = configStorageConnectionString;
        }

        public async override Task<MappingConfig> GetMappingConfigAsync(string entityType)
        {
            var blobServiceClient = new BlobServiceClient(configStorageConnectionString);
            var containerClient = blobServiceClient.GetBlobContainerClient("mappings");
            if (containerClient == null)
                throw new DirectoryNotFoundException("Azure blob container 'mapping' not found.");

            // The blob name comes from the lower-cased entity type, so "Product" reads
            // "/product-mapping-config.json" from the "mappings" container.
            var blobClient = containerClient.GetBlobClient($"/{entityType.ToLower()}-mapping-config.json");
            if (containerClient == null)
                throw new FileNotFoundException($"Mapping config file for {entityType} - '{entityType.ToLower()}-mapping-config.json' not found.");

            var blobDownloadResult = await blobClient.DownloadContentAsync();
            var entityJson = Encoding.UTF8.GetString(blobDownloadResult.Value.Content);
            return JsonConvert.DeserializeObject<MappingConfig>(entityJson);
        }
    }
}
