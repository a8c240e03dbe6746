using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A taxonomy definition with labels keyed by culture.
    /// </summary>
    public class TaxonomyDefinitionResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("labels")]
        public IDictionary<string, string> Labels { get; set; }

        /// <summary>
        /// True if manual sorting is enabled for child taxonomy nodes; false otherwise.
        /// </summary>
        [JsonProperty("isManualSortingAllowed")]
        public bool IsManualSortingAllowed { get; set; }
    }
}
