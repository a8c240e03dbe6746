/*
 * Rebuilds the mapping cache entries when a blob changes in the mappings container of the storage
 * account named by the URLMappingConfigStorage connection. It parses the blob as JSON and writes
 * the same keys, under the same field-name rules, that ImageRequest reads on construction, so the
 * next request uses the new patterns. The cache is a static in-memory one, so only the process
 * running this trigger sees the update.
 */
using System;
using GARVIVEX.ImageProxy.Helpers;
using Microsoft.Azure.Functions.Worker;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace GARVIVEX.ImageProxy
{
    public static class RefreshCacheForBlobMappingUpdate
    {
        /// <summary>
        /// Fires for any blob name in the container, not just url-mapping-config.json.
        /// </summary>
        [Function("RefreshCacheForBlobMappingUpdate")]
        public static void Run([BlobTrigger("mappings/{name}", Connection = "URLMappingConfigStorage")] string urlMappingConfigBlob, string name, FunctionContext context)
        {
            var logger = context.GetLogger("RefreshCacheForBlobMappingUpdate");
            logger.LogInformation($"C# Blob trigger function Processed blob\n Name: {name} \nData: {urlMappingConfigBlob}");
            // An empty or blank blob leaves the cached values unchanged.
            if (string.IsNullOrWhiteSpace(urlMappingConfigBlob))
            
                return;

            // Invalid JSON makes JObject.Parse throw before any cache entry changes.
            var configurationJson = JObject.Parse(urlMappingConfigBlob);
            var productRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductUrl");
            CacheHelper<System.Text.RegularExpressions.Regex>.Set("ProductRegex", productRegex);
            var productVariantRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductVariantUrl");
            CacheHelper<System.Text.RegularExpressions.Regex>.Set("ProductVariantRegex", productVariantRegex);
            var productVariantConfigurationRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductVariantWithConfigurationUrl");
            CacheHelper<System.Text.RegularExpressions.Regex>.Set("ProductVariantConfigurationRegex", productVariantConfigurationRegex);
            var contentHubGraphQlProductFieldToQuery =
                configurationJson.SelectToken("$.ContentHubGraphQLProductFieldToQuery");
            if (contentHubGraphQlProductFieldToQuery != null && !string.IsNullOrWhiteSpace(contentHubGraphQlProductFieldToQuery.ToString()))
            {
                // The value "identifier" in any letter case maps to id, other names get a
                // lowercased first letter, and a missing or blank value falls back to
                // productNumber.
                CacheHelper<string>.Set("ContentHubGraphQLProductFieldToQuery",
                    contentHubGraphQlProductFieldToQuery.ToString().Equals("identifier", System.StringComparison.InvariantCultureIgnoreCase)
                        ? "id"
                        : GraphQlHelper.GetGraphQlProductFieldName(contentHubGraphQlProductFieldToQuery
                            .ToString()));
            }
            else
            {
                CacheHelper<string>.Set("ContentHubGraphQLProductFieldToQuery", "productNumber");
            }
        }
    }
}
