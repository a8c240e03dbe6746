/*
 * One page of a Dataverse Web API OData response: rows in Value and, in NextLink, the next page's
 * URL, null when absent, which ends paging.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GARVIVEX.ProductSync.Common.Models
{
    public class DataverseODataEntity
    {
        [JsonProperty("@odata.context")] public string OdataContext { get; set; }

        public List<JObject> Value { get; set; }

        [JsonProperty("@odata.nextLink")] public string NextLink { get; set; }
    }
}
