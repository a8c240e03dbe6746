/*
 * Describes the server: its version, the minimum SDK version it accepts, and its routes.
 */
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.WebClient.Models
{
    public interface IApiInfo
    {
        FileVersion FileVersion { get; }

        FileVersion MinimumSdkVersion { get; }

        ApiRoutesDictionary Routes { get; }
    }
}
