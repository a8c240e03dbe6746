/*
 * Decides whether the SDK and the server versions are compatible. The async methods fetch the
 * server's FileVersion through IApiClient on each call and cache nothing. Any version whose Major
 * is 0 or 1 counts as a debug build and always passes.
 */
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.WebClient.Contracts;

namespace Dortenex.M.Sdk.WebClient.Versioning
{
    internal class VersionChecker : IVersionChecker
    {
        private readonly IApiClient _apiClient;

        public VersionChecker(IApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        /// <summary>
        /// Only sdkVersion is compared against minimumSdkVersion; serverVersion counts only through
        /// the debug check. Example: sdk 3.1 with minimum 3.2 gives SdkOld, but with server 1.0 it
        /// gives Ok.
        /// </summary>
        public Compatibility GetCompatibility(FileVersion serverVersion, FileVersion sdkVersion, FileVersion minimumSdkVersion)
        {
            if (IsDebugVersion(serverVersion) || IsDebugVersion(sdkVersion))
                return Compatibility.Ok;

            return sdkVersion < minimumSdkVersion
                ? Compatibility.SdkOld
                : Compatibility.Ok;
        }

        public async Task CompatibilityCheckAsync(FileVersion requiredVersion)
        {
            var apiInfo = await _apiClient.GetApiInfoAsync().ConfigureAwait(false);

            if (apiInfo.FileVersion < requiredVersion && !IsDebugVersion(apiInfo.FileVersion))
            {
                throw new System.NotSupportedException(
                    $"This feature is not supported in Content Hub version '{apiInfo.FileVersion}'. It was introduced in version '{requiredVersion}'.");
            }
        }

        public async Task<bool> IsCompatibleAsync(FileVersion requiredVersion)
        {
            var apiInfo = await _apiClient.GetApiInfoAsync().ConfigureAwait(false);

            // Same rule as CompatibilityCheckAsync, but it returns false instead of throwing.
            return !(apiInfo.FileVersion < requiredVersion) || IsDebugVersion(apiInfo.FileVersion);
        }

        private static bool IsDebugVersion(FileVersion version)
            => version.Major <= 1;
    }
}
