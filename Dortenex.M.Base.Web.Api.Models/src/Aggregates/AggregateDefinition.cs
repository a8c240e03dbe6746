using System.Collections.Generic;
using Dortenex.M.Base.Web.Api.Models.Resharper;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Aggregates
{
    /// <summary>
    /// The aggregate definition.
    /// </summary>
    public class AggregateDefinition
    {
        /// <summary>
        /// The aggregate definition name
        /// This is the starting point of the aggregate.
        /// </summary>
        [JsonProperty(PropertyName = "entitydefinition_name", Required = Required.Always)]
        [NotNull]
        public string EntityDefinitionName { get; set; } = default!;

        /// <summary>
        /// An array of references to the member definitions that will be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "definitions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? Definitions { get; set; }

        /// <summary>
        /// An array containing the include definitions.
        /// </summary>
        [JsonProperty(PropertyName = "includes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [CanBeNull]
        public List<IncludeDefinition> Includes { get; set; }

        /// <summary>
        /// An array of references to the member groups that will be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? Groups { get; set; }

        /// <summary>
        /// An array of references to the members that will be loaded.
        /// This needs to contain the "self_" prefixed references to be populated.
        /// </summary>
        [JsonProperty(PropertyName = "members", NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? Members { get; set; }

        /// <summary>
        /// An array of references to the data sources that will be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "datasources", NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? DataSources { get; set; }

        /// <summary>
        /// Includes starts as an empty list, so it stays non-null when the payload omits
        /// "includes"; an explicit null in JSON still sets it to null.
        /// </summary>
        public AggregateDefinition() => Includes = new List<IncludeDefinition>();        
    }
}
