/*
 * Describes one relation on an entity definition: its role and cardinality, the name of the entity
 * definition on the other side, and labels shown from that side. It also carries flags for
 * navigation, mandatory ends, security inheritance, nesting, taxonomy, paths, renditions and
 * copying of content or completion. Navigation is allowed by default, and the collections start
 * empty. Every instance reports the Relation member kind.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class RelationDefinition : MemberDefinitionBase, IRelationDefinition
    {
        public RelationRole Role { get; set; }

        public RelationCardinality Cardinality { get; set; }

        public override MemberDefinitionType DefinitionType => MemberDefinitionType.Relation;

        public string AssociatedEntityDefinitionName { get; set; }

        /// <summary>
        /// Starts as an empty list and can be replaced, since it has a public setter.
        /// </summary>
        public IList<string> NestedProperties { get; set; } = new List<string>();

        public bool AllowNavigation { get; set; } = true;

        /// <summary>
        /// A byte, so the score is limited to the range 0 to 255.
        /// </summary>
        public byte PathHierarchyScore { get; set; }

        public bool ChildIsMandatory { get; set; }

        public bool ParentIsMandatory { get; set; }

        public bool InheritsSecurity { get; set; }

        public bool IsNested { get; set; }

        public bool NestedPermissions { get; set; }

        public bool IsTaxonomyRelation { get; set; }

        public bool IsTaxonomyHierarchyRelation { get; set; }

        public bool ContentIsCopied { get; set; }

        public bool CompletionIsCopied { get; set; }

        public bool IsPathRelation { get; set; }

        public bool IsPathHierarchyRelation { get; set; }

        public bool IsRenditionRelation { get; set; }

        public IDictionary<CultureInfo, string> AssociatedLabels { get; set; } = new Dictionary<CultureInfo, string>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}.{DefinitionType}}}";
    }
}
