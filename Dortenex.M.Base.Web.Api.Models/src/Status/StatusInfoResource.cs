using Newtonsoft.Json;
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Framework.Infrastructure;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Class defining the response resource for status values.
    /// </summary>
    [JsonObject(memberSerialization: MemberSerialization.OptIn)]
    public class StatusInfoResource: Resource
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
        /// Gets or sets the server region name.
        /// </summary>
        [JsonProperty("region_name")]
        public string RegionName { get; set; }

        /// <summary>
        /// Gets or sets the aggregated status.
        /// </summary>
        public ServiceStatus AggregatedStatus { get; set; }

        /// <summary>
        /// Gets the label for the service dependency status.
        /// </summary>
        [JsonProperty("aggregated_service_status_label")] 
        public string AggregatedStatusLabel => AggregatedStatus.ToString();

        /// <summary>
        /// Gets or sets the queue link.
        /// </summary>
        [JsonProperty("queues", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Queues { get; set; }

        /// <summary>
        /// Gets or sets the job link.
        /// </summary>
        [JsonProperty("jobs", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Jobs { get; set; }

        /// <summary>
        /// Gets or sets the users link.
        /// </summary>
        [JsonProperty("users", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Users { get; set; }

        /// <summary>
        /// Gets or sets the license link.
        /// </summary>
        [JsonProperty("license", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link License { get; set; }

        /// <summary>
        /// Gets or sets the system link.
        /// </summary>
        [JsonProperty("system", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link System { get; set; }

        /// <summary>
        /// Gets or sets the error link.
        /// </summary>
        [JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Error { get; set; }

        /// <summary>
        /// Gets or sets the data service link.
        /// </summary>
        [JsonProperty("data_storage", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link DataStorage { get; set; }

        /// <summary>
        /// Gets or sets the search link.
        /// </summary>
        [JsonProperty("search", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Search { get; set; }

        /// <summary>
        /// Gets or sets the graph link.
        /// </summary>
        [JsonProperty("graph", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Graph { get; set; }

        /// <summary>
        /// Gets or sets the service status link.
        /// </summary>
        [JsonProperty("service_status", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link ServiceStatus { get; set; }

        /// <summary>
        /// Gets or sets the key performance indicators link.
        /// </summary>
        [JsonProperty("kpis", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Kpis { get; set; }

        /// <summary>
        /// Gets or sets the version link.
        /// </summary>
        [JsonProperty("version", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Assemblies { get; set; }
    }
}
