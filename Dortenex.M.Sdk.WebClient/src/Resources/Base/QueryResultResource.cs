/*
 * A page of search documents from a query, with a scroll id for fetching further pages.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class QueryResultResource : ListResource<SearchDocumentResource>
    {
        /// <summary>
        /// Absent unless the query used scrolling. A null id is not written.
        /// </summary>
        [JsonProperty("scroll_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ScrollId { get; set; }

        /// <summary>
        /// Members the class does not name, such as "minimal_schema_list".
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken> ExtensionData { get; set; }
    }
}
