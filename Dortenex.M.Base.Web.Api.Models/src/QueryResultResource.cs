/*
 * Search document list with a scroll identifier, which is left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class QueryResultResource : ListResource<SearchDocumentResource>
    {
        [JsonProperty("scroll_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ScrollId { get; set; }
    }
}
