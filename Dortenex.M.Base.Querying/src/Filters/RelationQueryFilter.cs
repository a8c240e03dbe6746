using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// A filter that allows to filter based on an relation.
    /// </summary>
    public class RelationQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Relation;

        /// <summary>
        /// Gets or sets the name of the relation to filter against.
        /// </summary>
        [JsonProperty("relation", Required = Required.Always)]
        public string Relation { get; set; }

        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        [JsonProperty("parent_id")]
        public long? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the parent ids.
        /// </summary>
        [JsonProperty("parent_ids")]
        public IEnumerable<long> ParentIds { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch onto the RelationQueryFilter overload. Nothing in this type checks
            // whether ParentId or ParentIds is set.
            visitor.Visit(this);
        }
    }
}
