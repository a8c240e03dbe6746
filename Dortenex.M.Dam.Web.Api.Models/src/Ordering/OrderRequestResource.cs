/*
 * Holds the per-order processing requests, keyed by id, split into global requests and individual
 * requests, plus the name of the zip file.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    public class OrderRequestResource 
    {
        public OrderRequestResource()
        {
            // Both dictionaries start empty, so a new request reports IsEmpty as true.
            GlobalRequests = new Dictionary<long, RequestResource>();
            IndividualRequests = new Dictionary<long, RequestResource>();
        }

        [JsonProperty("zip_filename")]
        public string ZipFilename { get; set; }

        [JsonProperty("global")]
        public IDictionary<long, RequestResource> GlobalRequests { get; set; }

        [JsonProperty("individual")]
        public IDictionary<long, RequestResource> IndividualRequests { get; set; }

        /// <summary>
        /// True only when both dictionaries have no entries. For example, one global entry and no
        /// individual entries gives false. Both dictionaries must be non-null when this is read.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return !GlobalRequests.Any() && !IndividualRequests.Any();
            }
        }
    }
}
