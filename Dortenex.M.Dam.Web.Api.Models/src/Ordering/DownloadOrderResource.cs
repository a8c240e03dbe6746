/*
 * Describes a stored download order as the API returns it. It holds the order's identity and name,
 * its target count and status text, and links to its creator, its modifier, its download location,
 * an external job and its target list.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System;
    using System.Globalization;
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;
    using Dortenex.M.Dam.Web.Api.Models.Processing;

    public class DownloadOrderResource : Resource
    {
        [JsonProperty("order_id")]
        public long OrderId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("target_count")]
        public long TargetCount { get; set; }

        [JsonProperty("has_conversions")]
        public bool HasConversions { get; set; }

        [JsonProperty("created_by")]
        public Link CreatedBy { get; set; }

        /// <summary>
        /// Nullable, so an order with no creation time shows as null instead of the minimum
        /// DateTime.
        /// </summary>
        [JsonProperty("created_on")]
        public DateTime? CreatedOn { get; set; }

        [JsonProperty("modified_by")]
        public Link ModifiedBy { get; set; }

        /// <summary>
        /// Status is free text, and nothing here limits it to a fixed set of values.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("download_location")]
        public Link DownloadLocation { get; set; }

        [JsonProperty("additional_info")]
        public string AdditionalInfo { get; set; }

        [JsonProperty("external_job_reference")]
        public Link ExternalJobReference { get; set; }

        /// <summary>
        /// A link to the targets rather than the targets themselves, so a client fetches them
        /// separately.
        /// </summary>
        [JsonProperty("targets")]
        public Link Targets { get; set; }

        [JsonProperty("culture")]
        public CultureInfo Culture { get; set; }
    }
}
