using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <inheritdoc />
    public class SecuredAncestorsQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.SecuredAncestors;

        /// <summary>
        /// Gets or sets the connection type.
        /// </summary>
        [JsonProperty("connection_type")]
        public RelationConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets a single model-id to retrieve the secured ancestor ids for.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets an array of model-ids to retrieve the secured ancestor ids for.
        /// </summary>
        [JsonProperty("ids")]
        public IEnumerable<long> Ids { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch onto the SecuredAncestorsQueryFilter overload. When connection_type
            // is absent it defaults to All, the first enum value.
            visitor.Visit(this);
        }
    }
}
