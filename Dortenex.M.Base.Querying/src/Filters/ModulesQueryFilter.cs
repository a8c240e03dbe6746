namespace Dortenex.M.Base.Querying.Filters
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes a condition for an entity by installed modules.
    /// </summary>
    public class ModulesQueryFilter : QueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.Modules;

        /// <summary>
        /// Gets or sets the module names used in this filter.
        /// </summary>
        [JsonProperty("modules")]
        public IEnumerable<string> Modules { get; set; }

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
