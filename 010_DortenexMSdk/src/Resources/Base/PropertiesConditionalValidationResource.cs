using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Dortenex.M.Sdk.Compat;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class PropertiesConditionalValidationResource : ConditionalValidationResource
    {
        [JsonProperty("operator")]
        public ConditionalValidationOperator Operator { get; set; }

        [JsonProperty("property_name")]
        public string PropertyName { get; set; }

        [JsonProperty("culture")]
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Filled from the "subFilters" key. With no item converter, scalars arrive as CLR
        /// primitives and objects as JObject.
        /// </summary>
        [JsonProperty("subFilters")]
        public List<object> Values { get; set; }
    }
}
