/*
 * Saved selection with an id, a name, a creator id and a creation time. The start and end dates
 * are optional and omitted from the JSON when null.
 */
using Newtonsoft.Json;
using System;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SavedSelectionResource : Resource
        {
            [JsonProperty("id")]
            public long Id { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("startdate", NullValueHandling = NullValueHandling.Ignore)]
            public DateTime? StartDate { get; set; }
            [JsonProperty("enddate", NullValueHandling = NullValueHandling.Ignore)]
            public DateTime? EndDate { get; set; }
            /// <summary>
            /// CreatedOn is non-nullable, so it is always written, as DateTime.MinValue if never
            /// set.
            /// </summary>
            [JsonProperty("created_on")]
            public DateTime CreatedOn { get; set; }
            [JsonProperty("created_by")]
            public long CreatedBy { get; set; }
        }
}
