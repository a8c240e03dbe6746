using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a class that filters entities based on their relations.
    /// </summary>
    public class RelationQueryFilter : QueryFilter
    {
        /// <summary>
        /// Gets the type of the Filter.
        /// </summary>
        public override FilterType Type => FilterType.Relation;

        /// <summary>
        /// Gets or sets the relation name.
        /// </summary>
        [JsonProperty("relation", Required = Required.Always)]
        public string Relation { get; set; }

        /// <summary>
        /// Gets or sets the (single) parent entity identifier.
        /// </summary>
        [JsonProperty("parent_id")]
        public long? ParentId { get; set; }

        /// <summary>
        /// Gets or sets a collection of parent entity identifiers.
        /// </summary>
        [JsonProperty("parent_ids")]
        public IEnumerable<long> ParentIds { get; set; }

        /// <summary>
        /// Visits the filter.
        /// </summary>
        /// <param name="visitor">
        /// The <see cref="IFilterVisitor"/> instance.
        /// </param>
        public override void Accept(IFilterVisitor visitor)
        {
            // Json requires only "parent_id" and "parent_ids" to be optional, so neither is
            // checked here. The visitor decides what an absent parent means.
            visitor.Visit(this);
        }
    }
}
