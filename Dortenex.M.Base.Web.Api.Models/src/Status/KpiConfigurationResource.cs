using Newtonsoft.Json;
using System;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// A <see cref="Resource"/> for a KpiDefinition resource.
    /// </summary>
    public class KpiConfigurationResource : Resource
    {
        /// <summary>
        /// The name of the KPI.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Details of when the KPI was last measured.
        /// </summary>
        [JsonProperty("last_run")]
        public KpiMeasurementResource LastRun { get; set; }

        /// <summary>
        /// Details of the date and time of the last ran KPI measurement, that finished without errors.
        /// </summary>
        [JsonProperty("last_successful_run")]
        public KpiMeasurementResource LastSuccessfulRun { get; set; }

        /// <summary>
        /// Hides the ignored base Modified, so this value is serialized as modified_on. Base
        /// Resource.Modified stays a separate value that is never set through this property.
        /// </summary>
        [JsonProperty("modified_on")]
        public new DateTime Modified { get; set; }
    }
}
