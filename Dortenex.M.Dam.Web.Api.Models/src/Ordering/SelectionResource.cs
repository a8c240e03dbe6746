/*
 * Identifies where targets are taken from: a named selection pool, an optional sub-pool id and a
 * definition name.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using Newtonsoft.Json;

    public class SelectionResource
    {
        [JsonProperty("selectionPool")]
        public string SelectionPoolIdentifier { get; set; }

        [JsonProperty("subPoolId")]
        public long? SubPoolId { get; set; }

        [JsonProperty("definitionName")]
        public string DefinitionName { get; set; }
    }
}
