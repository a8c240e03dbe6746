/*
 * Exposes an HTTP GET function whose catch-all route passes the whole remaining path as imagePath.
 * It reads optional w and h query parameters and hands them to an ImageRequest built from the
 * injected GraphQL client factory, HTTP client factory and settings. The resolved ImageResponse
 * then decides the status code and body sent back.
 */
using System;
using System.Threading.Tasks;
using GARVIVEX.ImageProxy.Configuration;
using GARVIVEX.ImageProxy.Factories.Interfaces;
using GARVIVEX.ImageProxy.Helpers;
using GARVIVEX.ImageProxy.Models;
using Microsoft.Azure.Functions.Worker;
using Microsoft.Azure.Functions.Worker.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using HttpRequestData = Microsoft.Azure.Functions.Worker.Http.HttpRequestData;

namespace GARVIVEX.ImageProxy
{
    public class ImageProxy
    {
        private readonly IGraphQLClientFactory _graphQlClientFactory;
        private readonly System.Net.Http.IHttpClientFactory _httpClientFactory;
        private readonly ConfigurationSettings _configurationSettings;

        public ImageProxy(IGraphQLClientFactory graphQlClientFactory, IOptions<ConfigurationSettings> configurationSettingsOptions, System.Net.Http.IHttpClientFactory httpClientFactory)
        {
            _graphQlClientFactory = graphQlClientFactory;
            _httpClientFactory = httpClientFactory;
            _configurationSettings = configurationSettingsOptions.Value;
        }

        [Function("ImageProxy")]
        public async Task<HttpResponseData> Run([HttpTrigger(AuthorizationLevel.Function, "get", Route = "{*imagePath}")] HttpRequestData req,
            FunctionContext executionContext, string imagePath)
        {
            var logger = executionContext.GetLogger("ImageProxy");
            logger.LogInformation("Image Path received: " + imagePath);

            // Both w and h must be present and non-blank; with only one of them given, both stay 0
            // and no resize is requested.
            var queryParams = System.Web.HttpUtility.ParseQueryString(req.Url.Query);
            var width = 0;
            var height = 0;
            if (queryParams.HasKeys() &&
                !string.IsNullOrWhiteSpace(queryParams.Get("w")) &&
                !string.IsNullOrWhiteSpace(queryParams.Get("h")))
            {
                // TryParse leaves 0 for a non-numeric value, so w=abc&h=100 gives width 0 and
                // height 100, and the later check that needs both above 0 then skips the
                // transformation.
                int.TryParse(queryParams.Get("w"), out width);
                int.TryParse(queryParams.Get("h"), out height);
                logger.LogInformation($"Width: {width}, Height: {height} were received as Querystring parameters");
            }

            var request = new ImageRequest(imagePath, logger, _graphQlClientFactory, _httpClientFactory, _configurationSettings);
            var response = await request.Resolve(width, height);

            return response.GetHttpResponseData(req);
        }
    }
}
