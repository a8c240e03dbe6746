using Dortenex.M.Base.Web.Api.Models.Converters;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A relation member on an entity definition. The nullable flags are written as null when
    /// unset, because only the attributes marked Ignore drop values.
    /// </summary>
    public class RelationDefinition : MemberDefinition
    {
        /// <summary>
        /// Null is written as null, not omitted.
        /// </summary>
        [JsonProperty("role")]
        public Role? Role { get; set; }

        [JsonProperty("cardinality")]
        public Cardinality? Cardinality { get; set; }

        [JsonProperty("associated_entitydefinition")]
        public Link AssociatedEntityDefinition { get; set; }

        [JsonProperty("child_is_mandatory")]
        public bool? ChildIsMandatory { get; set; }

        /// <summary>
        /// Gets or sets the conditional validation for the child side of the relation. Depending on the predicated validation rules are applied.
        /// Could be of type <see cref="NotConditionModel" /> or <see cref="EqualToConditionModel" />
        /// </summary>
        [JsonConverter(typeof(ConditionalValidationConverter))]
        [JsonProperty("child_conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public object ChildConditionalValidation { get; set; }

        [JsonProperty("parent_is_mandatory")]
        public bool? ParentIsMandatory { get; set; }

        /// <summary>
        /// Gets or sets the conditional validation for the parent side of the relation. Depending on the predicated validation rules are applied.
        /// Could be of type <see cref="NotConditionModel" /> or <see cref="EqualToConditionModel" />
        /// </summary>
        [JsonConverter(typeof(ConditionalValidationConverter))]
        [JsonProperty("parent_conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public object ParentConditionalValidation { get; set; }

        [JsonProperty("inherits_security")]
        public bool InheritsSecurity { get; set; }

        [JsonProperty("allow_navigation")]
        public bool AllowNavigation { get; set; }

        [JsonProperty("is_nested")]
        public bool IsNested { get; set; }

        /// <summary>
        /// Dropped from the JSON when null, so an empty list is still written.
        /// </summary>
        [JsonProperty("nested_properties", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IReadOnlyList<string> NestedProperties { get; set; }

        /// <summary>
        /// Dropped from the JSON when false, so readers must treat a missing value as false.
        /// </summary>
        [JsonProperty("nested_permissions", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool NestedPermissions { get; set; }

        [JsonProperty("is_taxonomy_relation")]
        public bool IsTaxonomyRelation { get; set; }

        [JsonProperty("is_taxonomy_hierarchy_relation")]
        public bool IsTaxonomyHierarchyRelation { get; set; }

        [JsonProperty("content_is_copied")]
        public bool ContentIsCopied { get; set; }

        [JsonProperty("completion_is_copied")]
        public bool CompletionIsCopied { get; set; }

        [JsonProperty("is_path_relation")]
        public bool IsPathRelation { get; set; }

        [JsonProperty("is_path_hierarchy_relation")]
        public bool IsPathHierarchyRelation { get; set; }

        /// <summary>
        /// A byte, so only 0 to 255 is accepted. A larger number in incoming JSON fails
        /// deserialization.
        /// </summary>
        [JsonProperty("path_hierarchy_score")]
        public byte PathHierarchyScore { get; set; }

        [JsonProperty("is_rendition_relation")]
        public bool IsRenditionRelation { get; set; }

        /// <summary>
        /// Null is written as null, not omitted.
        /// </summary>
        [JsonProperty("associated_labels")]
        public Dictionary<string, string> AssociatedLabels { get; set; }
    }
}
