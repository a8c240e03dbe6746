namespace Dortenex.M.Base.Querying.Filters
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a condition for an entity by modified date test
    /// </summary>
    public class ModifiedOnQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type { get; } = FilterType.ModifiedOn;

        /// <summary>
        /// Gets or sets the comparison operator. This property must have a non-null value.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the value of the date to use in the comparison operation.
        /// </summary>
        [JsonProperty("value")]
        public DateTime Value { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
