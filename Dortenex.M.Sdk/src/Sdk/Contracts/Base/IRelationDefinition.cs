using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a relation definition.
    /// </summary>
    public interface IRelationDefinition : IMemberDefinition
    {
        /// <summary>
        /// Gets or sets the role.
        /// </summary>
        RelationRole Role { get; set; }

        /// <summary>
        /// Gets or sets the cardinality.
        /// </summary>
        RelationCardinality Cardinality { get; set; }

        /// <summary>
        /// Gets or sets the name of the definition of the associated entity.
        /// </summary>
        string AssociatedEntityDefinitionName { get; set; }

        /// <summary>
        /// Gets or sets this relation's path hierarchy score.
        /// </summary>
        byte PathHierarchyScore { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the child entity is mandatory.
        /// </summary>
        bool ChildIsMandatory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parent entity is mandatory.
        /// </summary>
        bool ParentIsMandatory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation inherits the security from the parent.
        /// </summary>
        bool InheritsSecurity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the navigation is allowed over this relation.
        /// </summary>
        bool AllowNavigation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is nested.
        /// </summary>
        bool IsNested { get; set; }

        /// <summary>
        /// Gets the nested properties.
        /// </summary>
        IList<string> NestedProperties { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the related items inherit the permissions defined for its relation.
        /// </summary>
        bool NestedPermissions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is a taxonomy relation.
        /// </summary>
        bool IsTaxonomyRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is a taxonomy hierarchy relation.
        /// </summary>
        bool IsTaxonomyHierarchyRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the related entity content is copied.
        /// </summary>
        bool ContentIsCopied { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the related entity completion is copied.
        /// </summary>
        bool CompletionIsCopied { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is a path relation.
        /// </summary>
        bool IsPathRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is a path hierarchy relation.
        /// </summary>
        bool IsPathHierarchyRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is a rendition relation.
        /// </summary>
        bool IsRenditionRelation { get; set; }

        /// <summary>
        /// Gets the associated label of the related definition per culture.
        /// </summary>
        IDictionary<CultureInfo, string> AssociatedLabels { get; }
    }
}
