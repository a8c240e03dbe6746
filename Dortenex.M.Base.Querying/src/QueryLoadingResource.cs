/*
 * Base for Query, QueryRequest and ScrollRequest, adding one load_configuration field that starts
 * as QueryLoadConfiguration.Ids; the interface-typed value is read back through a converter
 * parameterized on QueryLoadConfiguration.
 */
namespace Dortenex.M.Base.Querying
{
    using System;
    using Framework.Essentials.LoadConfigurations;
    using Framework.Essentials.Json;
    using Newtonsoft.Json;

    public class QueryLoadingResource
    {
        [JsonProperty("load_configuration")]
        [JsonConverter(typeof(ConcreteTypeConverter<QueryLoadConfiguration>))]
        [Obsolete("For backwards compatibility only. Loading configurations are now passed as a separate parameter..")]
        public IQueryLoadConfiguration LoadConfiguration { get; set; } = QueryLoadConfiguration.Ids;
    }
}
