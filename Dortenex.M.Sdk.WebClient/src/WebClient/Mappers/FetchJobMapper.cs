/*
 * Converts a fetch job request into the web API's create-fetch-job payload. Each supported request
 * kind has its sources turned into JSON objects tagged with a "type" value and one source field.
 * The asset id is resolved to a link through the client's link helper. A null request yields null,
 * and an unsupported request kind throws before the client is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Jobs;
using Dortenex.M.Sdk.Models.Jobs;
using Dortenex.M.Dam.Web.Api.Models;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class FetchJobMapper
    {
        public static async Task<CreateFetchJobRequest> MapAsync(IWebMClient client, IFetchJobRequest request)
        {
            if (request == null)
            {
                return null;
            }

            IEnumerable<JObject> files;
            // Each branch only sets up a lazy Select over the request's sources; no JSON object
            // exists until the sequence is enumerated.
            switch (request)
            {
                case AzureFetchJobRequest azr:
                    files = azr
                        .Keys
                        .Select(x =>
                        {
                            JObject file = new JObject();
                            file.Add(new JProperty("type", "Azure"));
                            // Provider and key are joined with a hyphen, so provider "p" with key
                            // "k" gives a key value of "p-k".
                            file.Add(new JProperty("key", x.Provider + "-" + x.Key));
                            return file;
                        });
                    break;
                case FileFetchJobRequest fle:
                    files = fle
                        .Paths
                        .Select(x =>
                        {
                            JObject file = new JObject();
                            file.Add(new JProperty("type", "File"));
                            file.Add(new JProperty("path", x.AbsoluteUri));
                            return file;
                        });
                    break;
                case WebFetchJobRequest wb:
                    files = wb
                      .Urls
                      .Select(x =>
                        {
                        JObject file = new JObject();
                        file.Add(new JProperty("type", "Web"));
                        file.Add(new JProperty("href", x.AbsoluteUri));
                        return file;
                        });
                    break;
                default:
                    // This throw comes before the asset link lookup, so an unsupported request
                    // never reaches the client.
                    throw new InvalidOperationException($"Fetch jobs of type '{request.GetType().Name}' are not supported.");
            }

            Link asset = await client.LinkHelper.EntityToLinkAsync(request.AssetId).ConfigureAwait(false);
            // The JArray constructor enumerates the lazy files sequence, so the per-source JSON
            // objects are built here, after the asset link has been resolved.
            return new CreateFetchJobRequest
            {
                StateDescription = request.Description,
                Asset = asset,
                Files = new JArray(files)
            };
        }
    }
}
