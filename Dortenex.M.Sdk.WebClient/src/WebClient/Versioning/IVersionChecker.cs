/*
 * Compares server, SDK and minimum SDK versions into a Compatibility value, and offers both an
 * awaited check and a boolean test against a required version.
 */
using Dortenex.M.Framework.Essentials.Versioning;

using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Versioning
{
    internal interface IVersionChecker
    {
        Compatibility GetCompatibility(FileVersion serverVersion, FileVersion sdkVersion, FileVersion minimumSdkVersion);

        Task CompatibilityCheckAsync(FileVersion requiredVersion);

        Task<bool> IsCompatibleAsync(FileVersion requiredVersion);
    }
}
