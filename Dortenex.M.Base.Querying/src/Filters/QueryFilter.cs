using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Every QueryFilter member, including nested Child filters, is routed through this converter
    /// so the concrete subclass is chosen from "type".
    /// </summary>
    [JsonConverter(typeof(QueryFilterConverter))]
    public abstract class QueryFilter
    {
        /// <summary>
        /// Gets or sets the type of the filter.
        /// </summary>
        [JsonProperty("type", Required = Required.Always)]
        public abstract FilterType Type { get; }

        /// <summary>
        /// Accepts a filter visitor for traversal of a filter's composition.
        /// </summary>
        /// <param name="visitor">An object implementing <see cref="IFilterVisitor"/> to visit the filter instance.</param>
        public abstract void Accept(IFilterVisitor visitor);
    }
}
