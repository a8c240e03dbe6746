namespace Dortenex.M.Base.Querying.Filters
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a composition of multiple filters.
    /// </summary>
    public class CompositeQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Composite;

        /// <summary>
        /// Gets or sets the <see cref="CompositeFilterOperator"/> for the children.
        /// The combination method.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public CompositeFilterOperator CombineMethod { get; set; }

        /// <summary>
        /// Gets or sets the children for this filter.
        /// </summary>
        [JsonProperty("children", Required = Required.Always)]
        public ICollection<QueryFilter> Children { get; set; } = new List<QueryFilter>();

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch: passes this concrete type to the matching visitor overload.
            visitor.Visit(this);
        }
    }
}
