/*
 * Reads rows from the Dataverse Web API and turns them into MappedEntity objects. Each public
 * Get*Async method looks up an entity type name under a FullSyncSettings key and loads that type's
 * mapping for the configured default operation. It then requests the mapping's DataSource URL,
 * follows @odata.nextLink pages and hands each row to the mapping service. Products and variants
 * record their product numbers in a list held by the instance. GetProductTranslationsAsync queries
 * translations once per recorded number, so it finds nothing unless one of those two has already
 * run on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GARVIVEX.ProductSync.Common.Configuration;
using GARVIVEX.ProductSync.Common.Models;
using GARVIVEX.ProductSync.Common.Models.MappingConfig;
using GARVIVEX.ProductSync.Common.Services;
using Microsoft.Extensions.Logging;
using Microsoft.PowerPlatform.Dataverse.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IDataverseClientFactory = GARVIVEX.ProductSync.Common.Client.IDataverseClientFactory;

namespace GARVIVEX.ProductSync.Common.Repository
{
    public class DataverseRepository : IDataverseRepository
    {
        /// <summary>
        /// Creating the client waits until the first web request, so blank credentials surface as
        /// InvalidOperationException then rather than at construction; Lazy builds at most one
        /// client per repository.
        /// </summary>
        private readonly Lazy<ServiceClient> client;
        private readonly IConfigurationReader configurationReader;
        /// <summary>
        /// Column name used in the modified-since filter; when blank, syncFrom is ignored.
        /// </summary>
        private readonly string d365ModifiedOn;
        /// <summary>
        /// Key in MappedEntity.Properties under which mapped products carry their product number.
        /// </summary>
        private readonly string d365ProductNumber;

        private readonly string defaultOperation;
        private readonly ILogger<DataverseRepository> logger;
        private readonly IMappingConfigRepository mappingConfigRepository;
        private readonly IMappingService mappingService;
        /// <summary>
        /// Product numbers gathered by GetProductsAsync and GetProductVariantsAsync; nothing in
        /// this class clears it, and duplicates are removed only when translations read it.
        /// </summary>
        private readonly List<object> productNumbers;

        public DataverseRepository(
            IDataverseClientFactory clientFactory,
            ILogger<DataverseRepository> logger,
            IMappingConfigRepository mappingConfigRepository,
            IConfigurationReader configurationReader,
            IMappingService mappingService)
        {
            var dataverseClientFactory = clientFactory ?? throw new ArgumentNullException(nameof(clientFactory));
            this.client = new Lazy<ServiceClient>(() => dataverseClientFactory.GetClient());

            this.logger = logger;
            this.mappingConfigRepository = mappingConfigRepository;

            this.configurationReader = configurationReader;
            this.mappingService = mappingService;

            // These settings are read once, here, so later configuration changes do not affect
            // this instance.
            this.defaultOperation = configurationReader.GetConfigurationValue("FullSyncSettings:DefaultAction");
            this.d365ProductNumber = configurationReader.GetConfigurationValue("FullSyncSettings:D365ProductNumber");
            this.d365ModifiedOn = configurationReader.GetConfigurationValue("FullSyncSettings:D365ModifiedOn");

            this.productNumbers = new List<object>();
        }

        private ServiceClient Client => this.client.Value;

        public async Task<List<MappedEntity>> GetCatalogsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:Catalog");
        }

        public async Task<List<MappedEntity>> GetCatalogTranslationsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:CatalogTranslation");
        }

        public async Task<List<MappedEntity>> GetCategoriesAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:Category");
        }

        public async Task<List<MappedEntity>> GetCategoryTranslationsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:CategoryTranslation");
        }

        public async Task<List<MappedEntity>> GetColorsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:Color");
        }

        public async Task<List<MappedEntity>> GetStylesAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:Style");
        }

        public async Task<List<MappedEntity>> GetSizesAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:Size");
        }

        public async Task<List<MappedEntity>> GetProductsAsync(DateTime? syncFrom)
        {
            var products = await this.GetMappedEntities(syncFrom, "FullSyncSettings:Product");
            // Every mapped product must have the product-number key in Properties, because the
            // dictionary indexer throws when the key is absent; entries whose MappedProperty is
            // null are skipped, and the raw Value objects are stored.
            this.productNumbers.AddRange(products.Select(x => x.Properties).Where(x => x[this.d365ProductNumber] != null)
                .Select(x => x[this.d365ProductNumber].Value));

            return products;
        }

        public async Task<List<MappedEntity>> GetProductVariantsAsync(DateTime? syncFrom)
        {
            var products = await this.GetMappedEntities(syncFrom, "FullSyncSettings:ProductVariant");
            this.productNumbers.AddRange(products.Select(x => x.Properties).Where(x => x[this.d365ProductNumber] != null)
                .Select(x => x[this.d365ProductNumber].Value));

            return products;
        }

        public async Task<List<MappedEntity>> GetProductTranslationsAsync(DateTime? syncFrom)
        {
            // Translations are not read from DataSource as a whole: only its table name is kept,
            // one filtered query runs per distinct recorded product number, and the results are
            // concatenated.
            var entityType = this.configurationReader.GetConfigurationValue("FullSyncSettings:ProductTranslation");
            var mapping = await this.mappingConfigRepository.GetOperationMappingConfigAsync(entityType, this.defaultOperation);

            var mappedProductTranslations = new List<MappedEntity>();

            var tableName = GetTableName(mapping.DataSource);
            // With no products or variants fetched earlier on this instance, the loop does not run
            // and the result is empty.
            foreach (var productNumber in this.productNumbers.Distinct())
            {
                // Single quotes are doubled as OData string literals require, so AB'1 becomes
                // 'AB''1' in the filter; a null number gives an empty literal.
                var escapedProductNumber = productNumber?.ToString().Replace("'", "''");
                // evaluateInitialDate is false, so no modified-since clause is added and syncFrom
                // has no effect here; this URL already carries its own $filter.
                var productTranslations = await this.GetMappedEntities(syncFrom,
                    mapping.Entity.SourceIdentifier,
                    $"{tableName}?$filter={mapping.Entity.SourceIdentifier} eq '{escapedProductNumber}'",
                    entityType,
                    false);

                mappedProductTranslations.AddRange(productTranslations);
            }

            return mappedProductTranslations;
        }

        public async Task<List<MappedEntity>> GetProductToCatalogRelationsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:ProductToCatalogRelation");
        }

        public async Task<List<MappedEntity>> GetProductToCategoryRelationsAsync(DateTime? syncFrom)
        {
            return await this.GetMappedEntities(syncFrom, "FullSyncSettings:ProductToCategoryRelation");
        }

        /// <summary>
        /// ExecuteWebRequest runs synchronously and only the body read is awaited. A non-success
        /// status is logged with the URL and rethrown, which ends the whole fetch for that entity
        /// type.
        /// </summary>
        private async Task<DataverseODataEntity> GetDataverseODataEntity(string entityUrl)
        {
            var response = this.Client.ExecuteWebRequest(HttpMethod.Get, entityUrl, string.Empty,
                new Dictionary<string, List<string>>());
            try
            {
                response.EnsureSuccessStatusCode();
                var entityResponse = JsonConvert.DeserializeObject<DataverseODataEntity>(await response.Content.ReadAsStringAsync());
                return entityResponse;
            }
            catch (HttpRequestException e)
            {
                this.logger.LogError(e, "There was an error when trying to get the Dataverse entities from " + entityUrl);
                throw;
            }
        }

        /// <summary>
        /// Resolves a FullSyncSettings key to an entity type, loads its mapping for the default
        /// operation and fetches from the mapping's DataSource with the modified-since filter
        /// turned on.
        /// </summary>
        private async Task<List<MappedEntity>> GetMappedEntities(DateTime? syncFrom, string type)
        {
            var entityType = this.configurationReader.GetConfigurationValue(type);

            var mapping = await this.mappingConfigRepository.GetOperationMappingConfigAsync(entityType, this.defaultOperation);
            return await this.GetMappedEntities(syncFrom, mapping.Entity.SourceIdentifier, mapping.DataSource, entityType, true);
        }

        private async Task<List<MappedEntity>> GetMappedEntities(DateTime? syncFrom, string sourceIdentifier,
            string entitiesSourceUrl, string entityType, bool evaluateInitialDate = false)
        {
            // The clause is joined with '&', so DataSource must already hold a query string:
            // 'table?$select=a,b' with column 'modifiedon' becomes
            // 'table?$select=a,b&$filter=modifiedon ge ' followed by the UTC round-trip time.
            if (evaluateInitialDate && syncFrom != null && !string.IsNullOrWhiteSpace(this.d365ModifiedOn))
            {
                entitiesSourceUrl += "&$filter=" + this.d365ModifiedOn + " ge " + GetFormattedDate(syncFrom.Value);
            }

            var mappedEntities = new List<MappedEntity>();
            // Each pass fetches one page; the loop ends on the first page whose nextLink is
            // missing or blank.
            while (!string.IsNullOrWhiteSpace(entitiesSourceUrl))
            {
                var dataverseODataEntity = await this.GetDataverseODataEntity(entitiesSourceUrl);

                // Rows whose source identifier, read as a JSON path with SelectToken, is missing
                // or empty are dropped without logging; the rest are wrapped with the entity type
                // and default operation.
                var dataverseEntities = dataverseODataEntity.Value
                    .Where(j => !IsTokenNullOrEmpty(j.SelectToken(sourceIdentifier)))
                    .Select(oDataEntity => new DataverseEntity
                        {Type = entityType, Operation = this.defaultOperation, Properties = oDataEntity}).ToList();

                foreach (var dataverseEntity in dataverseEntities)
                {
                    // A row that fails to map is written to the console and the log with its
                    // identifier, then skipped, so the result can hold fewer entities than rows
                    // read; request failures are not caught here and end the loop.
                    try
                    {
                        mappedEntities.Add(await this.mappingService.MapDataverseEntityAsync(dataverseEntity));
                    }
                    catch (Exception e)
                    {
                        var errorMessage = $"{e.Message} - Source identifier: {dataverseEntity.Properties.SelectToken(sourceIdentifier)}";
                        Console.WriteLine(errorMessage);
                        this.logger.LogError(e, errorMessage);
                    }
                }

                entitiesSourceUrl = dataverseODataEntity.NextLink;
            }

            return mappedEntities;
        }

        /// <summary>
        /// Empty means a missing token, JSON null, an empty string, or an array or object with no
        /// children; a whitespace string, 0 or false counts as present.
        /// </summary>
        private static bool IsTokenNullOrEmpty(JToken token)
        {
            return token == null
                   || token.Type == JTokenType.Array && !token.HasValues
                   || token.Type == JTokenType.Object && !token.HasValues
                   || token.Type == JTokenType.String && token.ToString() == string.Empty
                   || token.Type == JTokenType.Null;
        }

        /// <summary>
        /// Cuts at the first '?': 'table?$select=a' gives 'table'; with no '?', or a '?' at index
        /// 0, the input is returned whole.
        /// </summary>
        private static string GetTableName(string tableNameWithParameters)
        {
            var separator = tableNameWithParameters.IndexOf("?", StringComparison.InvariantCultureIgnoreCase);
            return separator > 0 ? tableNameWithParameters.Substring(0, separator) : tableNameWithParameters;
        }

        /// <summary>
        /// Round-trip ISO 8601 format in UTC. Local values are converted to UTC first; Unspecified
        /// values are taken as UTC and get a bare "Z".
        /// </summary>
        private static string GetFormattedDate(DateTime datetime)
        {
            var format = (datetime.Kind == DateTimeKind.Local ? datetime.ToUniversalTime() : datetime).ToString("O");
            if (!format.EndsWith("Z", StringComparison.InvariantCultureIgnoreCase)) format += "Z";

            return format;
        }
    }
}
