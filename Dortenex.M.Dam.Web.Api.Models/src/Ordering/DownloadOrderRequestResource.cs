/*
 * Carries a request for a download order. It names the selection that supplies the targets, the
 * ids to leave out, naming and culture settings, and the order details.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class DownloadOrderRequestResource
    {
        /// <summary>
        /// The selection and the exclusion list start non-null, so when the JSON omits either key
        /// the value stays empty instead of becoming null.
        /// </summary>
        public DownloadOrderRequestResource()
        {
            TargetSelection = new SelectionResource();
            TargetSelectionExclusions = new List<long>();
        }

        [JsonProperty("target_selection")]
        public SelectionResource TargetSelection { get; set; }

        [JsonProperty("target_selection_exclusions")]
        public IList<long> TargetSelectionExclusions { get; set; }

        [JsonProperty("item_name_resolver_id")]
        public string ItemNameResolverId { get; set; }

        [JsonProperty("culture")]
        public string Culture { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("order")]
        public OrderRequestResource Order { get; set; }

        [JsonProperty("download_order_type")]
        public DownloadOrderType DownloadOrderType { get; set; }
    }
}
