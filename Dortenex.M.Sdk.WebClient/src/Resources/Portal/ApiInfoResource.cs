using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.Resources.Portal
{
    /// <summary>
    /// Answer of GET /api: the server version, the oldest SDK it serves and its routes by name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class ApiInfoResource
    {
        [JsonProperty("file_version")]
        [JsonConverter(typeof(FileVersionJsonConverter))]
        public FileVersion FileVersion { get; set; }

        [JsonProperty("minimum_sdk_version")]
        [JsonConverter(typeof(FileVersionJsonConverter))]
        public FileVersion MinimumSdkVersion { get; set; }

        [JsonProperty("routes")]
        public IDictionary<string, Link> Routes { get; set; }
    }
}
