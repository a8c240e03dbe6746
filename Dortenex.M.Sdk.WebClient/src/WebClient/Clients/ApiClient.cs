/*
 * Fetches the server's API description from "/api" once, caches it, and hands its routes and
 * details to the rest of the client. GetApiInfoAsync and GetApiRoutesAsync both go through
 * LoadAsync, which fetches only while nothing is cached; Refresh always fetches again and replaces
 * the cache. The fetch sends a fixed API version header, turns error responses into exceptions,
 * rejects a body that cannot be parsed or lacks a required field, compares SDK and server
 * versions, and maps the resource to the model.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Resources.Portal;
using Dortenex.M.Sdk.WebClient.Contracts;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Models;
using Dortenex.M.Sdk.WebClient.Versioning;
using HttpResponseMessageExtensions = Dortenex.M.Sdk.WebClient.Http.HttpResponseMessageExtensions;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class ApiClient : IApiClient
    {
        private readonly IExtendedMClient _client;

        private ApiInfo _api;

        /// <summary>
        /// When true, the version comparison is skipped, but the null checks on the response body
        /// still apply.
        /// </summary>
        public bool DisableCompatibilityChecks { get; set; }

        public ApiClient(IExtendedMClient client)
        {
            Utilities.SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        public async Task Refresh()
        {
            var api = await FetchApiInfoAsync().ConfigureAwait(false);
            // Assigned only after the fetch completes, so an exception leaves any earlier cached
            // value in place.
            _api = api;
        }

        public async Task<IApiInfo> GetApiInfoAsync()
        {
            await LoadAsync().ConfigureAwait(false);

            return _api;
        }

        public async Task<ApiRoutesDictionary> GetApiRoutesAsync()
        {
            await LoadAsync().ConfigureAwait(false);
            return _api.Routes;
        }

        private async Task LoadAsync()
        {
            // Two first calls made at the same time can both see null and both fetch; whichever
            // finishes last stays cached.
            if (_api == null)
            {
                await Refresh().ConfigureAwait(false);
            }
        }

        private async Task<ApiInfo> FetchApiInfoAsync()
        {
            var defaultHeaders = new Dictionary<string, string> { { "X-ApiVersion", "2" } };
            HttpResponseMessage response = await _client.Raw.GetAsync("/api", defaultHeaders).ConfigureAwait(false);
            await HttpResponseMessageExtensions.HandleErrors(response).ConfigureAwait(false);

            ApiInfoResource serverApiInfo;
            try
            {
                serverApiInfo = await response.Content.ReadAsJsonAsync<ApiInfoResource>().ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Any parse failure is reported with the same incompatibility message as a missing
                // field below, and the original exception is not passed on.
                throw new NotSupportedException("The Web SDK version and server version are incompatible. The Web SDK is only supported in M 3.0 and later.");
            }

            if (serverApiInfo == null || serverApiInfo.FileVersion == null || serverApiInfo.MinimumSdkVersion == null || serverApiInfo.Routes == null)
            {
                throw new NotSupportedException("The Web SDK version and server version are incompatible. The Web SDK is only supported in M 3.0 and later.");
            }

            var sdkFileVersion = _client.VersionHelper.SdkVersion;
            var apiServerFileVersion = serverApiInfo.FileVersion;
            // Only a SdkOld result stops the fetch; every other compatibility value lets the
            // mapped info be returned.
            if (!DisableCompatibilityChecks && _client.VersionChecker.GetCompatibility(apiServerFileVersion, sdkFileVersion.Value, serverApiInfo.MinimumSdkVersion) == Compatibility.SdkOld)
            {
                throw new NotSupportedException($"The Web SDK version ({sdkFileVersion.Value}) and server version ({apiServerFileVersion}) are incompatible. Server requires SDK version of minimum '{serverApiInfo.MinimumSdkVersion}'.");
            }

            return _client.Mappers.ApiResourceMapper.Map(serverApiInfo);
        }
    }
}
