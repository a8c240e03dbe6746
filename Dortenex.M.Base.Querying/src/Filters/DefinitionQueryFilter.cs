namespace Dortenex.M.Base.Querying.Filters
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a condition for an entity by definition test
    /// </summary>
    public class DefinitionQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Definition;

        /// <summary>
        /// Gets or sets the comparison operator. This property must have a non-null value.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the id of the definition to use in the comparison operation.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the ids of the definitions to use in the comparison operation.
        /// </summary>
        [JsonProperty("ids")]
        public IEnumerable<long> Ids { get; set; }

        /// <summary>
        /// Gets or sets the name of the definition to use in the comparison operation.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the names of the definitions to use in the comparison operation.
        /// </summary>
        [JsonProperty("names")]
        public IEnumerable<string> Names { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
