/*
 * Conditional-validation resource that compares a relation, picked by name and role, against a
 * list of entity links using an operator. Json.NET serializes it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;

namespace dortenex.m.platform.services.common
{
    [ExcludeFromCodeCoverage]
    public class ValuesConditionalValidationResource : ConditionalValidationResource
    {
        [JsonProperty("operator")]
        public ConditionalValidationOperator Operator { get; set; }

        [JsonProperty("relation_name")]
        public string RelationName { get; set; }

        [JsonProperty("relation_role")]
        public Role RelationRole { get; set; }

        /// <summary>
        /// The list travels under the JSON key subFilters, not values.
        /// </summary>
        [JsonProperty("subFilters")]
        public List<EntityLink> Values { get; set; }
    }
}
