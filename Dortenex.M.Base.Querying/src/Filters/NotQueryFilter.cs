using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <inheritdoc />
    public class NotQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Not;

        /// <summary>
        /// Gets or sets a <see cref="QueryFilter"/> instance to filter against.
        /// </summary>
        [JsonProperty("Child", Required = Required.Always)]
        public QueryFilter Child { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch: overload resolution picks the NotQueryFilter overload, so the
            // visitor decides whether and how to walk Child.
            visitor.Visit(this);
        }
    }
}
