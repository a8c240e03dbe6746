/*
 * Models a leaf of a conditional validation tree that compares one named property, optionally in a
 * given culture, against a list of values.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Base.Web.Api.Models.Converters;
using Newtonsoft.Json;

namespace dortenex.m.platform.services.common
{
    [ExcludeFromCodeCoverage]
    public class PropertiesConditionalValidationResource : ConditionalValidationResource
    {
        [JsonProperty("operator")]
        public ConditionalValidationOperator Operator { get; set; }

        [JsonProperty("property_name")]
        public string PropertyName { get; set; }

        [JsonProperty("culture")]
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// The values use the JSON key "subFilters", the same key the logical node uses for its
        /// children. No item converter is set here, so each value is read as a plain object.
        /// </summary>
        [JsonProperty("subFilters")]
        public List<object> Values { get; set; }
    }
}
