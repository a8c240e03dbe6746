/*
 * Asks for the next batch of a scroll by ScrollId. Its ScrollTime is not nullable, so an absent
 * value is TimeSpan.Zero, unlike the null it would be on Query.
 */
namespace Dortenex.M.Base.Querying
{
    using System;
    using Newtonsoft.Json;

    public class ScrollRequest : QueryLoadingResource
    {
        [JsonProperty("scroll_id")]
        public string ScrollId { get; set; }

        [JsonProperty("scroll_time")]
        public TimeSpan ScrollTime { get; set; }

        [JsonProperty("entity_load_options")]
        [Obsolete("For backward compatibility only. New code should use LoadConfiguration instead.")]
        public EntityLoadOptions EntityLoadOptions { get; set; }
    }
}
