/*
 * Resolves one proxied image path into an image stream. The constructor loads the URL patterns and
 * product field name from the cache or a mapping blob, then parses the path into RequestType,
 * ProductNumber and SequenceNumber, all of which Resolve relies on. Resolve queries GraphQL for
 * the product, picks a gallery asset by sequence number, builds its public link, adds a rendition
 * transformation when one matches the requested width and height, and downloads the image.
 * RequestType also carries the outcome and becomes NotFound when the product, asset or link is
 * missing.
 */
using GARVIVEX.ImageProxy.Configuration;
using GARVIVEX.ImageProxy.Exceptions;
using GARVIVEX.ImageProxy.Factories.Interfaces;
using GARVIVEX.ImageProxy.Helpers;
using GraphQL;
using GraphQL.Client.Abstractions;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using HttpClient = System.Net.Http.HttpClient;

namespace GARVIVEX.ImageProxy.Models
{
    public class ImageRequest
    {
        /// <summary>
        /// One-based position of the wanted asset in the product's sorted gallery list, taken from
        /// the sequenceNumber regex group.
        /// </summary>
        private int SequenceNumber { get; set; }
        private string ProductNumber { get; set; }
        /// <summary>
        /// Stays UnKnown unless the path parses, which the response turns into a 400.
        /// </summary>
        private RequestType RequestType { get; set; } = RequestType.UnKnown;

        private Regex _ProductRegex;
        private Regex _ProductVariantRegex;
        private Regex _ProductVariantConfigurationRegex;
        /// <summary>
        /// Static, so it is shared by all instances and overwritten from the cache by every
        /// constructor; it names the product field the GraphQL query filters on.
        /// </summary>
        private static string _contentHubGraphQlProductFieldToQuery = "productNumber";

        private readonly ILogger _logger;
        private readonly IGraphQLClient _graphQLClient;
        private readonly ConfigurationSettings _configurationSettings;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Static and set again by each constructor; it is the lifetime in hours of the cached
        /// transformation list.
        /// </summary>
        private static int _cacheInHours;

        /// <summary>
        /// The {0} placeholder takes an asset id and selects that gallery asset's public links in
        /// the product query result.
        /// </summary>
        private const string _AssetPublicLinkJsonTokenSelector =
            "$.allM_PCM_Product.results[0].productToGalleryAsset.results[?(@.id=='{0}')].assetToPublicLink.results";

        /// <summary>
        /// Selects the comma-separated asset ids in gallery order from the same product query
        /// result.
        /// </summary>
        private const string _ProductGalleryAssetsInSortOrderJsonTokenSelector =
            "$.allM_PCM_Product.results[0].productGalleryAssetsInSortedOrder";

        private string _GraphQlQuery = string.Empty;

        public ImageRequest(string imagePath, ILogger logger, IGraphQLClientFactory graphQlClientFactory,
            System.Net.Http.IHttpClientFactory httpClientFactory, ConfigurationSettings configurationSettings)
        {
            _logger = logger;
            _configurationSettings = configurationSettings;
            // A configured value must be a whole number or int.Parse throws a FormatException;
            // when none is configured the Constants default is used.
            _cacheInHours = configurationSettings.CacheInHours != null ? int.Parse(configurationSettings.CacheInHours) : Constants.CacheInHours;
            _graphQLClient = graphQlClientFactory.GetClient();
            // Has to run before ParseImagePath, which matches the file name against the regexes
            // loaded here.
            GetMappingsFromBlobStorage();
            new Task(async () => { await GetTransformationsFromGraphQlAndCache(); }).ConfigureAwait(false);
            ParseImagePath(imagePath);
            _httpClient = httpClientFactory.CreateClient();
        }

        /// <summary>
        /// Prefers cached values and reads url-mapping-config.json from the mappings container only
        /// when any of the three regexes or the field name is missing. If the container or blob
        /// does not exist it returns with whatever the cache held, which may be null.
        /// </summary>
        private void GetMappingsFromBlobStorage()
        {
            _ProductRegex = CacheHelper<Regex>.Get("ProductRegex");
            _ProductVariantRegex = CacheHelper<Regex>.Get("ProductVariantRegex");
            _ProductVariantConfigurationRegex = CacheHelper<Regex>.Get("ProductVariantConfigurationRegex");
            // This assignment overwrites the static field for all instances, with null on a cache
            // miss.
            _contentHubGraphQlProductFieldToQuery = CacheHelper<string>.Get("ContentHubGraphQLProductFieldToQuery");
            if (_ProductRegex != null && _ProductVariantRegex != null && _ProductVariantConfigurationRegex != null && !string.IsNullOrWhiteSpace(_contentHubGraphQlProductFieldToQuery))
                return;

            var blobServiceClient = new BlobServiceClient(_configurationSettings.URLMappingConfigStorage);
            var containerClient = blobServiceClient.GetBlobContainerClient("mappings");
            if (!containerClient.Exists())
                return;

            var blobClient = containerClient.GetBlobClient("url-mapping-config.json");
            if (!blobClient.Exists())
                return;

            // Download is synchronous, so the constructor blocks while the blob is read.
            var downloadInfo = blobClient.Download();
            var downloadContent = new byte[downloadInfo.Value.ContentLength];
            // Reads until the whole buffer of ContentLength bytes is filled or the stream ends.
            downloadInfo.Value.Content.ReadAtLeast(downloadContent, downloadContent.Length, throwOnEndOfStream: false);
            var configurationJson = JObject.Parse(Encoding.UTF8.GetString(downloadContent));
            // Each pattern is cached without expiration and lasts until a later Set replaces it,
            // as the blob trigger does.
            _ProductRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductUrl");
            CacheHelper<Regex>.Set("ProductRegex", _ProductRegex);
            _ProductVariantRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductVariantUrl");
            CacheHelper<Regex>.Set("ProductVariantRegex", _ProductVariantRegex);
            _ProductVariantConfigurationRegex = RegexHelper.GetRegexPattern(configurationJson, "$.ProductVariantWithConfigurationUrl");
            CacheHelper<Regex>.Set("ProductVariantConfigurationRegex", _ProductVariantConfigurationRegex);
            var contentHubGraphQlProductFieldToQuery =
                configurationJson.SelectToken("$.ContentHubGraphQLProductFieldToQuery");
            if (contentHubGraphQlProductFieldToQuery != null && !string.IsNullOrWhiteSpace(contentHubGraphQlProductFieldToQuery.ToString()))
            {
                // The value "identifier" in any letter case maps to the field id; any other name
                // gets its first letter lowercased, so "ProductNumber" becomes "productNumber".
                _contentHubGraphQlProductFieldToQuery = contentHubGraphQlProductFieldToQuery.ToString().Equals("identifier", System.StringComparison.InvariantCultureIgnoreCase) ? "id" : GraphQlHelper.GetGraphQlProductFieldName(contentHubGraphQlProductFieldToQuery.ToString());
            }
            else
            {
                // A missing or blank setting falls back to productNumber.
                _contentHubGraphQlProductFieldToQuery = "productNumber";
            }

            CacheHelper<string>.Set("ContentHubGraphQLProductFieldToQuery", _contentHubGraphQlProductFieldToQuery);
        }

        /// <summary>
        /// The object initializer runs after the await, so a NotFound set inside GetProductImage is
        /// the type the response carries.
        /// </summary>
        public async Task<ImageResponse> Resolve(int width, int height)
        {
            switch (RequestType)
            {
                case RequestType.Products:
                case RequestType.ProductVariants:
                case RequestType.ProductVariantConfigurations:
                {
                    var imageStream = await GetProductImage(width, height);
                    return new ImageResponse {RequestType = this.RequestType, ImageStream = imageStream};
                }
                // These paths return no stream; the response maps UnKnown to 400 and NotFound to
                // 404.
                default:
                    return new ImageResponse{RequestType = this.RequestType};
            }
        }

        /// <summary>
        /// Returns null and sets RequestType to NotFound when the product query yields nothing, the
        /// selected asset has no public-link array, or that array is empty.
        /// </summary>
        private async Task<Stream> GetProductImage(int width, int height)
        {
            Stream result = null;
            var productInfo = await GetProductInformationFromGraphQl();
            if (productInfo != null)
            {
                var productGalleryAssetsInSortedOrder =
                    productInfo.SelectToken(_ProductGalleryAssetsInSortOrderJsonTokenSelector, false);
                var sequenceNumberAssetIdentifier = string.Empty;
                if (productGalleryAssetsInSortedOrder != null &&
                    !string.IsNullOrWhiteSpace(productGalleryAssetsInSortedOrder.ToString()))
                {
                    var productGalleryAssetsInSortedOrderValue = productGalleryAssetsInSortedOrder.ToString();
                    // SequenceNumber is one-based: with "a1,a2,a3" and SequenceNumber 2 the
                    // identifier is "a2"; with 0 or 4 it stays empty, and the empty id is still
                    // placed in the selector.
                    if (!string.IsNullOrWhiteSpace(productGalleryAssetsInSortedOrderValue) && SequenceNumber > 0 &&
                        SequenceNumber <=
                        productGalleryAssetsInSortedOrderValue.Split(',', StringSplitOptions.RemoveEmptyEntries).Length)
                    {
                        sequenceNumberAssetIdentifier = productGalleryAssetsInSortedOrderValue
                            .Split(',', StringSplitOptions.RemoveEmptyEntries).ElementAt(SequenceNumber - 1);
                    }
                }

                // Passing false makes SelectToken return null instead of throwing when no asset
                // matches.
                var assetPublicLink = productInfo.SelectToken(
                    string.Format(_AssetPublicLinkJsonTokenSelector, sequenceNumberAssetIdentifier), false);
                if (assetPublicLink != null)
                {
                    // Only the first public link is used. An empty array is reported as not found.
                    var publicLink = (assetPublicLink.ToObject<PublicLink[]>() ?? Array.Empty<PublicLink>()).FirstOrDefault();
                    if (publicLink == null)
                    {
                        this.RequestType = RequestType.NotFound;
                        return result;
                    }
                    // BaseUri is static on PublicLink, so only the first call in a process takes
                    // effect.
                    publicLink.SetBaseUri(_configurationSettings.ContentHubUrl);
                    // A transformation is looked up only when both dimensions are positive.
                    if (width > 0 && height > 0)
                    {
                        var transformations = CacheHelper<List<Transformation>>.Get("transformations") ?? new List<Transformation>();
                        // An empty cache triggers an awaited load from GraphQL before matching.
                        if (transformations == null || transformations.Count <= 0)
                        {
                            await GetTransformationsFromGraphQlAndCache().ConfigureAwait(false);
                            transformations = CacheHelper<List<Transformation>>.Get("transformations") ??
                                              new List<Transformation>();
                        }
                        // Both values must match exactly: for 300x200 a 300x250 rendition is not
                        // used, and with no match the link stays untransformed.
                        var transformation = transformations.FirstOrDefault(t =>
                            t.Transformation_Width.HasValue && t.Transformation_Width.Value == width &&
                            t.Transformation_Height.HasValue && t.Transformation_Height.Value == height);
                        if (transformation != null)
                        {
                            publicLink.Transformation = transformation.Transformation_Name;
                        }
                    }
 
                    // GetFullLink appends the transformation only when one was set above.
                    result = await FetchImage(publicLink.GetFullLink());
                }
                else
                {
                    this.RequestType = RequestType.NotFound;
                }
            }
            else
            {
                this.RequestType = RequestType.NotFound;
            }

            return result;
        }

        /// <summary>
        /// Returns the response body stream on a success status; otherwise it logs the status and
        /// reason and returns null.
        /// </summary>
        private async Task<Stream> FetchImage(Uri location)
        {
            Stream result = null;
            var response = await _httpClient.GetAsync(location);
            if (response.IsSuccessStatusCode)
            {
                result = await response.Content.ReadAsStreamAsync();
            }
            else
            {
                _logger.LogWarning(
                    $"Fetching image at {location} failed with {response.StatusCode} {response.ReasonPhrase}");
            }

            return result;
        }

        /// <summary>
        /// GraphQL errors are rethrown as GraphQLException so the retry helper handles them like
        /// transport failures; result is only assigned by an attempt that returns no errors.
        /// </summary>
        private async Task<JObject> GetProductInformationFromGraphQl()
        {
            JObject result = null;
            var timeDelayBetweenFailures = TimeSpan.FromSeconds(2);

            // Filtering on id needs the GraphQL ID type; every other field is sent as String.
            var graphQlProductVariable = _contentHubGraphQlProductFieldToQuery == "id" ? "ID" : "String";
            // The field name is spliced into the query text both as the where filter, e.g.
            // productNumber_eq, and as a selected field; only public links whose resource is
            // productgallery are requested.
            _GraphQlQuery = "query($productNumber: " + graphQlProductVariable + ") {\r\n" +
                                                          "                                                  allM_PCM_Product(where: { " + _contentHubGraphQlProductFieldToQuery + "_eq: $productNumber }) {\r\n" +
                                                                               "                                                    results {\r\n" +
                                                                               "                                                      " + _contentHubGraphQlProductFieldToQuery + "\r\n" +
                                                                                                          "                                                      productGalleryAssetsInSortedOrder\r\n" +
                                                                                                          "                                                      productToGalleryAsset {\r\n" +
                                                                                                                              "                                                        results {\r\n" +
                                                                                                                              "                                                          fileName\r\n" +
                                                                                                                              "                                                          id\r\n" +
                                                                                                                              "                                                          assetToPublicLink(where: { resource_eq: \"productgallery\" }) {\r\n" +
                                                                                                                              "                                                            results {\r\n" +
                                                                                                                              "                                                              relativeUrl\r\n" +
                                                                                                                              "                                                              resource\r\n" +
                                                                                                                              "                                                              versionHash\r\n" +
                                                                                                                              "                                                            }\r\n" +
                                                                                                                              "                                                          }\r\n" +
                                                                                                                              "                                                        }\r\n" +
                                                                                                                              "                                                      }\r\n" +
                                                                                                                              "                                                    }\r\n" +
                                                                                                                              "                                                  }\r\n" +
                                                                                                                              "                                                }";
            // Passes 3 and a two-second delay to RetryHelper; ProductNumber is sent as the query
            // variable.
            await RetryHelper.RetryOnException<Exception>(_logger, 3, timeDelayBetweenFailures, async () =>
            {
                var response = await _graphQLClient.SendQueryAsync<JObject>(
                    new GraphQLRequest(_GraphQlQuery, new {productNumber = ProductNumber})).ConfigureAwait(false);
                // A null or empty error list counts as success.
                if (response.Errors == null || !response.Errors.Any())
                {
                    result = response.Data;
                }
                else
                {
                    throw new GraphQLException(response.Errors);
                }
            }).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Fills the transformation cache from GraphQL unless it already holds entries.
        /// </summary>
        private async Task GetTransformationsFromGraphQlAndCache()
        {
            var transformations = CacheHelper<List<Transformation>>.Get("transformations") ?? new List<Transformation>();
            if (transformations.Any()) return;
            
            var timeDelayBetweenFailures = TimeSpan.FromSeconds(2);
            // endCursor, hasNext and the list live outside the retried lambda, so a retry after a
            // failed page resumes from the last successful cursor and keeps the results already
            // added.
            var endCursor = string.Empty;
            var hasNext = false;
            await RetryHelper.RetryOnException<Exception>(_logger, 3, timeDelayBetweenFailures, async () =>
            {
                // Pages through all rendition transformations ordered by name, starting with an
                // empty after cursor and following each page's endCursor while hasNext is true.
                do
                {
                    var transformationsGraphQlQuery = "query {\r\n" +
                                                          "                                                          allM_Rendition_Transformation (after: \"" + endCursor + "\", orderBy: TRANSFORMATION_NAME_ASC) {\r\n" +
                                                                              "                                                            results {\r\n" +
                                                                              "                                                              transformation_Name\r\n" +
                                                                              "                                                              transformation_Width\r\n" +
                                                                              "                                                              transformation_Height\r\n" +
                                                                              "                                                            }\r\n" +
                                                                              "                                                            pageInfo {\r\n" +
                                                                              "                                                              endCursor\r\n" +
                                                                              "                                                              hasNext\r\n" +
                                                                              "                                                            }\r\n" +
                                                                              "                                                          }\r\n" +
                                                                              "                                                        }";
                    var response = await _graphQLClient.SendQueryAsync<JObject>(
                        new GraphQLRequest(transformationsGraphQlQuery)).ConfigureAwait(false);
                    if (response.Errors == null || !response.Errors.Any())
                    {
                        // A page without a results token adds nothing rather than failing.
                        transformations.AddRange(
                            (response.Data.SelectToken("$.allM_Rendition_Transformation.results")?.ToObject<Transformation[]>() ?? Array.Empty<Transformation>()).ToList());
                        // A missing endCursor becomes null, which string concatenation turns into
                        // an empty cursor in the next query.
                        endCursor = response.Data.SelectToken("$.allM_Rendition_Transformation.pageInfo.endCursor")?.ToString();
                        hasNext = response.Data.SelectToken("$.allM_Rendition_Transformation.pageInfo.hasNext").ToObject<bool>();
                    }
                    else
                    {
                        throw new GraphQLException(response.Errors);
                    }
                } while (hasNext);
            }).ConfigureAwait(false);

            // Only a non-empty list is cached, expiring after _cacheInHours hours, so an empty
            // result is fetched again on the next call.
            if (transformations.Any())
            {
                CacheHelper<List<Transformation>>.Set("transformations", transformations, TimeSpan.FromHours(_cacheInHours));
            }
        }

        /// <summary>
        /// Uses the last two segments: for "catalog/Products/ABC_1.png" the type is "Products" and
        /// the file "ABC_1.png". Fewer than two segments leave RequestType UnKnown.
        /// </summary>
        private void ParseImagePath(string path)
        {
            var paths = (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (paths.Length < 2)
            {
                _logger.LogWarning("Invalid image path " + path + " requested.");
                return;
            }

            var mainType = paths[^2];
            // Enum.TryParse without ignoreCase is case-sensitive here and also accepts numeric
            // strings.
            if (Enum.TryParse(mainType, out RequestType type))
            {
                var file = paths[^1];
                switch (type)
                {
                    // Only Products is parsed further; any other valid type leaves RequestType
                    // UnKnown.
                    case RequestType.Products:
                        ParseProductImage(file);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _logger.LogWarning("Invalid main type " + mainType + " requested.");
            }
        }

        /// <summary>
        /// Tries the variant pattern, then variant configuration, then product; the first match
        /// sets the type and the later patterns are not tried. No match leaves UnKnown.
        /// </summary>
        private void ParseProductImage(string file)
        {
            if (MatchProductImage(_ProductVariantRegex, file))
            {
                RequestType = RequestType.ProductVariants;
            }
            else if (MatchProductImage(_ProductVariantConfigurationRegex, file))
            {
                RequestType = RequestType.ProductVariantConfigurations;
            }
            else if (MatchProductImage(_ProductRegex, file))
            {
                RequestType = RequestType.Products;
            }
        }

        /// <summary>
        /// Each pattern needs named groups productNumber and sequenceNumber; on a match whose
        /// sequenceNumber group is missing or not numeric, int.Parse throws a FormatException.
        /// </summary>
        private bool MatchProductImage(Regex regex, string file)
        {
            var match = regex.Match(file);
            if (match.Success)
            {
                ProductNumber = match.Groups["productNumber"].Value;
                SequenceNumber = int.Parse(match.Groups["sequenceNumber"].Value);
            }

            return match.Success;
        }
    }
}
