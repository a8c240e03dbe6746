using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A page of resources with the total number of items on the server.
    /// </summary>
    public class ListResource<T> : Resource
    {
        [JsonProperty("items")]
        public IList<T> Items { get; set; } = new List<T>();

        [JsonProperty("total_items", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalItems { get; set; }
    }
}
