/*
 * Describes one relation member of an entity definition for Json.NET. It covers role, cardinality
 * and target definition, the mandatory and conditional-validation rules on each side, and flags
 * for security inheritance, navigation, nesting, taxonomy, paths, copying and renditions. The
 * remaining member fields come from MemberDefinition.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Base.Web.Api.Models.Converters;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class RelationDefinition : MemberDefinition
    {
        /// <summary>
        /// Nullable, so an absent or null role stays null instead of falling back to the enum's
        /// default value.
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
        /// Typed as object, so ConditionalValidationConverter decides the concrete value;
        /// DefaultValueHandling.Ignore leaves the key out when the value is null.
        /// </summary>
        [JsonProperty("child_conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(ConditionalValidationConverter))]
        public object ChildConditionalValidation { get; set; }

        [JsonProperty("parent_is_mandatory")]
        public bool? ParentIsMandatory { get; set; }

        [JsonProperty("parent_conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(ConditionalValidationConverter))]
        public object ParentConditionalValidation { get; set; }

        /// <summary>
        /// A plain bool, unlike the nullable flags above, so an absent key reads as false.
        /// </summary>
        [JsonProperty("inherits_security")]
        public bool InheritsSecurity { get; set; }

        [JsonProperty("allow_navigation")]
        public bool AllowNavigation { get; set; }

        [JsonProperty("is_nested")]
        public bool IsNested { get; set; }

        /// <summary>
        /// A null list is left out when serializing.
        /// </summary>
        [JsonProperty("nested_properties", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IReadOnlyList<string> NestedProperties { get; set; }

        /// <summary>
        /// With DefaultValueHandling.Ignore a false value is omitted on write, so false is sent as
        /// a missing key.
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
        /// A byte, so values range from 0 to 255; a JSON number outside that range fails to
        /// deserialize.
        /// </summary>
        [JsonProperty("path_hierarchy_score")]
        public byte PathHierarchyScore { get; set; }

        [JsonProperty("is_rendition_relation")]
        public bool IsRenditionRelation { get; set; }

        [JsonProperty("associated_labels")]
        public Dictionary<string, string> AssociatedLabels { get; set; }
    }
}
