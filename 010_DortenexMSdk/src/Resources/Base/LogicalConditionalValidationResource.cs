using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Compat;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class LogicalConditionalValidationResource : ConditionalValidationResource
    {
        [JsonProperty("operator")]
        public LogicalOperator Operator { get; set; }

        /// <summary>
        /// Each item is read through ConditionalValidationConverter rather than by the declared
        /// element type, so filters can nest.
        /// </summary>
        [JsonProperty("subFilters", ItemConverterType = typeof(ConditionalValidationConverter))]
        public List<ConditionalValidationResource> SubFilters { get; set; }
    }
}
