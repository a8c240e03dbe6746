using System.Collections.Generic;

using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Selects entities by their secured ancestry, starting from one descendant id or a collection
    /// of them. The connection type and ids are all optional in Json.
    /// </summary>
    public class SecuredAncestorsQueryFilter : QueryFilter
    {
        public override FilterType Type => FilterType.SecuredAncestors;

        /// <summary>
        /// Gets or sets the connection type.
        /// </summary>
        [JsonProperty("connection_type")]
        public RelationConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the descendant entity identifier.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets a collection of descendant entity identifiers.
        /// </summary>
        [JsonProperty("ids")]
        public IEnumerable<long> Ids { get; set; }

        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
