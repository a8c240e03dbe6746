/*
 * Command body carrying a new sort position for each taxonomy entity, as a list of id and
 * sortOrder pairs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Commands
{
    public class SaveTaxonomyOrderCommandResource: Resource
    {
        [JsonProperty("sortOrder")]
        public ICollection<TaxonomyOrder> SortOrder { get; set; } = default!;
    }

    public class TaxonomyOrder: Resource
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("sortOrder")]
        public int SortOrder { get; set; }
    }
}
