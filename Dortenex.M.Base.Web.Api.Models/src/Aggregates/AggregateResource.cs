/*
 * Models an aggregate response in which each item pairs an entity with its relations, keyed by
 * string, and the response also carries definitions and data sources. Through the two container
 * interfaces, callers can read the definitions and the entities without knowing the aggregate
 * shape.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models.ResourceContainers;

namespace Dortenex.M.Base.Web.Api.Models.Aggregates
{
    public class AggregatedEntity
    {
        [JsonProperty(PropertyName = "entity", Required = Required.Always)]
        public EntityResource Entity { get; set; } = default!;
        
        /// <summary>
        /// The property must appear in the JSON but may be null, so readers must handle a null
        /// dictionary.
        /// </summary>
        [JsonProperty(PropertyName = "relations", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Include)]
        public IDictionary<string, RelationResource> Relations { get; set; } = default!;
    }
    public class AggregateResource : Resource, IEntityDefinitionResourceContainer, IEntityResourceContainer
    {
        [JsonProperty("definitions", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Include)]
        public List<EntityDefinitionResource> Definitions { get; set; }

        [JsonProperty("datasources", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Include)]
        public List<DataSourceResource> DataSources { get; set; }

        [JsonProperty("items", Required = Required.Always)]
        public List<AggregatedEntity>? Items { get; set; }

        public ICollection<EntityDefinitionResource> GetDefinitionResources()
            => Definitions;

        /// <summary>
        /// Builds a new list holding each item's entity, and returns null rather than an empty list
        /// when Items is null.
        /// </summary>
        public ICollection<EntityResource>  GetEntityResources()
            => Items?.Select(d => d.Entity).ToList();
    }
}
