using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Class defining the response resource for status values.
    /// </summary>
    public class VersionInfoResource: Resource
    {
        /// <summary>
        /// Gets or sets the server file version.
        /// </summary>
        [JsonProperty("file_version")]
        [JsonConverter(typeof(FileVersionJsonConverter))]
        public FileVersion Version { get; set; }

        /// <summary>
        /// Gets or sets the server product version.
        /// </summary>
        [JsonProperty("product_version")]
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets the server host name.
        /// </summary>
        [JsonProperty("hostname")]
        public string HostName { get; set; }

        /// <summary>
        /// Additional customer assemblies / core product assemblies.
        /// </summary>
        [JsonProperty("assemblies")]
        public JObject Assemblies { get; set; }
    }
}
