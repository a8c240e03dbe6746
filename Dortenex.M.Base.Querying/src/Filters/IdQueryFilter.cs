namespace Dortenex.M.Base.Querying.Filters
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a condition for an entity by id test
    /// </summary>
    public class IdQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Id;

        /// <summary>
        /// Gets or sets the comparison operator. This property must have a non-null value.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the value to use in the comparison operation.
        /// </summary>
        [JsonProperty("value")]
        public long? Value { get; set; }

        /// <summary>
        /// Gets or sets the values to use in the comparison operation.
        /// </summary>
        [JsonProperty("values")]
        public IEnumerable<long> Values { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
