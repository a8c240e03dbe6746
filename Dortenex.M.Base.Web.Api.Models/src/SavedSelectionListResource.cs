/*
 * List of saved selections with an optional total count, left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SavedSelectionListResource : ListResource<SavedSelectionResource>
    {
        [JsonProperty("total_saved_selections", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? TotalSavedSelections { get; set; }
    }
}
