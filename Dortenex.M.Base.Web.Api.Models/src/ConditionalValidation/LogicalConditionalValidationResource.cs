/*
 * Models a logical node of a conditional validation tree: one operator joining child conditions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Base.Web.Api.Models.Converters;
using Newtonsoft.Json;

namespace dortenex.m.platform.services.common
{
    [ExcludeFromCodeCoverage]
    public class LogicalConditionalValidationResource : ConditionalValidationResource
    {
        [JsonProperty("operator")]
        public LogicalOperator Operator { get; set; }

        /// <summary>
        /// Each child is read through ConditionalValidationConverter, so a list can mix logical
        /// nodes and property conditions, nested to any depth.
        /// </summary>
        [JsonProperty("subFilters", ItemConverterType = typeof(ConditionalValidationConverter))]
        public List<ConditionalValidationResource> SubFilters { get; set; }
    }
}
