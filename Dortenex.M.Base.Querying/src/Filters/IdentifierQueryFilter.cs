namespace Dortenex.M.Base.Querying.Filters
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a condition for an entity by identifier test
    /// </summary>
    public class IdentifierQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Identifier;

        /// <summary>
        /// Gets or sets the comparison operator. This property must have a non-null value.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the value to use in the comparison operation.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the values to use in the comparison operation.
        /// </summary>
        [JsonProperty("values")]
        public IEnumerable<string> Values { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
