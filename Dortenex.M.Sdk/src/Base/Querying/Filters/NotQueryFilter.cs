/*
 * Represents a negation filter that wraps one required child filter, reports FilterType.Not and
 * hands itself to a visitor.
 */
using System;

using Newtonsoft.Json;

namespace Dortenex.M.Base.Querying.Filters
{
    public class NotQueryFilter : QueryFilter
    {
        public override FilterType Type => FilterType.Not;

        /// <summary>
        /// Gets or sets the child filter.
        /// </summary>
        [JsonProperty("Child", Required = Required.Always)]
        public QueryFilter Child { get; set; }

        public override void Accept(IFilterVisitor visitor)
        {
            // Overload resolution selects the visitor's Visit for NotQueryFilter at compile time.
            visitor.Visit(this);
        }
    }
}
