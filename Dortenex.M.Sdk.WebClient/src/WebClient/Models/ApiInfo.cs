/*
 * A plain data holder behind IApiInfo, carrying two FileVersion values and the route dictionary.
 */
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.WebClient.Models
{
    class ApiInfo : IApiInfo
    {
        public FileVersion FileVersion { get; set; }

        public FileVersion MinimumSdkVersion { get; set; }

        public ApiRoutesDictionary Routes { get; set; }
    }
}
