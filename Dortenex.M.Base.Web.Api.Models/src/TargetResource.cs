/*
 * Progress of one job target: a link to the job, state text and condition, and optional start and
 * completion times.
 */
using Newtonsoft.Json;
using System;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class TargetResource : Resource
    {
        [JsonProperty("job")]
        public Link Job { get; set; }

        [JsonProperty("state_description")]
        public string StateDescription { get; set; }
        
        [JsonProperty("state")]
        public string State { get; set; }
        
        [JsonProperty("condition")]
        public string Condition { get; set; }

        /// <summary>
        /// Null times are written as JSON null unless the serializer settings ignore nulls, since
        /// no attribute here drops them.
        /// </summary>
        [JsonProperty("started_on")]
        public DateTime? StartedOn { get; set; }

        [JsonProperty("completed_on")]
        public DateTime? CompletedOn { get; set; }
    }
}
