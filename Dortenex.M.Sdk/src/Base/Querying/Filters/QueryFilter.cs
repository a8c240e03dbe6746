using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Offers the base representation of a query filter.
    /// </summary>
    [JsonConverter(typeof(QueryFilterConverter))]
    public abstract class QueryFilter
    {
        /// <summary>
        /// Gets the filter type.
        /// </summary>
        [JsonProperty("type", Required = Required.Always)]
        public abstract FilterType Type { get; }

        /// <summary>
        /// Accepts the filter visitor.
        /// </summary>
        /// <param name="visitor">
        /// The <see cref="IFilterVisitor"/> instance.
        /// </param>
        public abstract void Accept(IFilterVisitor visitor);
    }
}
