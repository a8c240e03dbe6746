using Newtonsoft.Json;
using Dortenex.M.Framework.Infrastructure;
using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// Class defining the response resource for service values.
    /// </summary>
    [JsonObject(memberSerialization: MemberSerialization.OptIn)]
    public class ServiceStatusResource: Resource
    {
        /// <summary>
        /// Gets the status label.
        /// </summary>
        [JsonProperty("service_status_label")] 
        public string StatusLabel => Status.ToString();

        /// <summary>
        /// Gets or sets any custom data associated with the service status response.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; set; }

        /// <summary>
        /// Gets the aggregated status of all services.
        /// </summary>
        public ServiceStatus AggregatedStatus
        {
            // Not serialized itself; only its label goes out, so the value must be rebuilt from
            // Status and DownstreamServices on each read.
            get
            {
                var aggregatedStatus = Status;

                // With no downstream services, the aggregate is just this service's own Status.
                if (DownstreamServices != null)
                {
                    // The own Status is unioned in so the result is never lower than this
                    // service's status; Max picks the highest enum value, so the ordering of
                    // ServiceStatus members decides which status wins. Only direct children are
                    // read, not their AggregatedStatus.
                    aggregatedStatus = DownstreamServices.Values.Select(
                            v => v.Status)
                        .Union(new[] { Status })
                        .Max();
                }

                return aggregatedStatus;
            }
        }

        /// <summary>
        /// Gets the label for the service dependency status.
        /// </summary>
        [JsonProperty("aggregated_service_status_label")] 
        public string AggregatedStatusLabel => AggregatedStatus.ToString();

        /// <summary>
        /// Gets or sets the service status of the dependencies.
        /// </summary>
        [JsonProperty("downstream_services")] 
        public Dictionary<string, ServiceStatusResource> DownstreamServices { get; set; }

        /// <summary>
        /// Gets or sets the service status.
        /// </summary>
        public ServiceStatus Status { get; set; } = ServiceStatus.Unknown;

        /// <summary>
        /// Gets or sets the message of the dependency service status.
        /// </summary>
        [JsonProperty("service_status_message")] 
        public string Message { get; set; } = "n/a";
    }
}
