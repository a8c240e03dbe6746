/*
 * Wraps the package endpoints of the web API. Both public calls first fetch the package API
 * resource through GetPackageApi and then follow one of its links. ExportAsync posts an export
 * request and turns the response's Location header into a download order id. GetExportOptionsAsync
 * fills a culture into the export options link and reads back a glossary of items. Every HTTP
 * response passes through HandleErrors before its headers or content are read.
 */
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Resources.Content;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class PackageClient : IPackageClient
    {
        private readonly IExtendedMClient _client;

        public PackageClient(IExtendedMClient client)
        {
            _client = client;
        }

        /// <inheritdoc />
        public async Task<long> ExportAsync(IEnumerable<string> toExport, bool includeSystemOwned = true, DateTime? since = null)
        {
            SdkGuard.NotNull(nameof(toExport), toExport);
            // The package resource is fetched again on every call and is not cached, so a GET
            // always comes before the export POST.
            PackageApiResource packageApi = await GetPackageApi().ConfigureAwait(continueOnCapturedContext: false);
            // ToList enumerates the caller's sequence once, before the request is serialized; an
            // empty sequence is sent as an empty list.
            JsonContent content = new JsonContent(new PackageExportResource
            {
                ToExport = toExport.ToList(),
                IncludeSystemOwned = includeSystemOwned,
                Since = since
            });
            HttpResponseMessage response = await _client.Raw.PostAsync(packageApi.Export.Uri, content).ConfigureAwait(continueOnCapturedContext: false);
            await response.HandleErrors().ConfigureAwait(continueOnCapturedContext: false);
            // The export result is not in the body: the download order is reached only through the
            // Location header, so without that header no id can be derived.
            if (response.Headers.Location == null)
            {
                throw new WebApiException("Unable to extract location header from response.", response.StatusCode);
            }
            // The Location Uri is cast to a Link so LinkHelper can read the id from it; a null
            // result means no id could be read from the link.
            long? downloadOrderId = await _client.LinkHelper.IdFromDownloadOrderAsync((Link)response.Headers.Location).ConfigureAwait(continueOnCapturedContext: false);
            if (!downloadOrderId.HasValue)
            {
                throw new InternalException("DownloadOrderIdParseError|Unable to get download order id for requested export");
            }
            return downloadOrderId.Value;
        }

        /// <inheritdoc />
        public async Task<IDictionary<string, string>> GetExportOptionsAsync(CultureInfo culture = null)
        {
            // The anonymous object's culture property fills the matching variable of the
            // ExportOptions link; a null culture is passed in as is.
            string uri = (await GetPackageApi().ConfigureAwait(continueOnCapturedContext: false)).ExportOptions.Bind(new
            {
                culture
            });
            HttpResponseMessage response = await _client.Raw.GetAsync(uri).ConfigureAwait(continueOnCapturedContext: false);
            await response.HandleErrors().ConfigureAwait(continueOnCapturedContext: false);
            // A null body or null Items gives an empty dictionary, so this method never returns
            // null.
            return (await response.Content.ReadAsJsonAsync<GlossaryItemsResource>().ConfigureAwait(continueOnCapturedContext: false))?.Items ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Resolves the package link through LinkHelper, GETs it and deserializes the resource
        /// whose Export and ExportOptions links the public methods use.
        /// </summary>
        private async Task<PackageApiResource> GetPackageApi()
        {
            Link link = await _client.LinkHelper.PackageLinkAsync().ConfigureAwait(continueOnCapturedContext: false);
            HttpResponseMessage response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(continueOnCapturedContext: false);
            await response.HandleErrors().ConfigureAwait(continueOnCapturedContext: false);
            return await response.Content.ReadAsJsonAsync<PackageApiResource>().ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
