// Does the Functions host's part for the app's two functions: an HTTP GET under the route prefix
// "api" becomes a call of ImageProxy.Run, and a blob added to or changed in the container of
// RefreshCacheForBlobMappingUpdate's BlobTrigger (connection setting URLMappingConfigStorage)
// becomes a call of RefreshCacheForBlobMappingUpdate.Run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Microsoft.Azure.Functions.Worker;
using Microsoft.Azure.Functions.Worker.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ImageProxyHost
{
    public class FunctionHost
    {
        private const string RoutePrefix = "/api/";
        private readonly IServiceProvider _services;
        private readonly BlobContainerClient _mappings;
        private readonly Dictionary<string, Azure.ETag> _seen = new();

        public FunctionHost(IServiceProvider services)
        {
            _services = services;
            var trigger = typeof(GARVIVEX.ImageProxy.RefreshCacheForBlobMappingUpdate).GetMethod("Run")
                .GetParameters()[0].GetCustomAttribute<BlobTriggerAttribute>();
            var configuration = services.GetRequiredService<IConfiguration>();
            _mappings = new BlobServiceClient(configuration[trigger.Connection]).GetBlobContainerClient(trigger.BlobPath.Split('/')[0]);
        }

        /// <summary>Runs ImageProxy for a GET under /api/; anything else is 404 or 405 as in the host.</summary>
        public async Task<HttpResponseData> InvokeAsync(string method, Uri url, HttpHeadersCollection headers, CancellationToken cancellationToken = default)
        {
            using var scope = _services.CreateScope();
            var context = new HostFunctionContext(scope.ServiceProvider, "ImageProxy", cancellationToken);
            var request = new HostHttpRequestData(context, method, url, headers);
            if (!url.AbsolutePath.StartsWith(RoutePrefix))
                return request.CreateResponse(System.Net.HttpStatusCode.NotFound);
            if (method != HttpMethod.Get.Method)
                return request.CreateResponse(System.Net.HttpStatusCode.MethodNotAllowed);
            var imagePath = Uri.UnescapeDataString(url.AbsolutePath[RoutePrefix.Length..]);
            var function = ActivatorUtilities.CreateInstance<GARVIVEX.ImageProxy.ImageProxy>(scope.ServiceProvider);
            return await function.Run(request, context, imagePath);
        }

        /// <summary>Calls the blob trigger for each blob that is new or has a new ETag since the last scan.</summary>
        public async Task ScanMappingsAsync(CancellationToken cancellationToken = default)
        {
            if (!await _mappings.ExistsAsync(cancellationToken))
                return;
            await foreach (var blob in _mappings.GetBlobsAsync(cancellationToken: cancellationToken))
            {
                if (_seen.TryGetValue(blob.Name, out var etag) && etag == blob.Properties.ETag)
                    continue;
                var content = await _mappings.GetBlobClient(blob.Name).DownloadContentAsync(cancellationToken);
                GARVIVEX.ImageProxy.RefreshCacheForBlobMappingUpdate.Run(content.Value.Content.ToString(), blob.Name,
                    new HostFunctionContext(_services, "RefreshCacheForBlobMappingUpdate", cancellationToken));
                _seen[blob.Name] = blob.Properties.ETag.Value;
            }
        }
    }
}
