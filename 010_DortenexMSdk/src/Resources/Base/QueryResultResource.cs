using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class QueryResultResource : ListResource<SearchDocumentResource>
    {
        /// <summary>
        /// Omitted from output when null. The other list fields come from ListResource.
        /// </summary>
        [JsonProperty("scroll_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ScrollId { get; set; }
    }
}
