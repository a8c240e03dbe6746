/*
 * Describes an entity type: its identity, audit fields, labels per culture, display and behaviour
 * flags, and an ordered list of member groups that hold its property and relation definitions.
 * Lookups do not use an index. Each call walks every group and each group's members in order,
 * keeps those whose DefinitionType matches, and then matches by name. Changes made to MemberGroups
 * are therefore seen by the next lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class EntityDefinition : IEntityDefinition
    {
        public long? Id { get; set; }

        /// <summary>
        /// A definition counts as new for as long as it has no Id, so setting Id to null makes it
        /// new again.
        /// </summary>
        public bool IsNew => Id == null;

        public string Name { get; set; }

        public long? ModifiedBy { get; set; }

        public DateTime? ModifiedOn { get; set; }

        public long? CreatedBy { get; set; }

        public DateTime? CreatedOn { get; set; }

        public IDictionary<CultureInfo, string> Labels { get; } = new Dictionary<CultureInfo, string>();

        public IList<IMemberGroup> MemberGroups { get; } = new List<IMemberGroup>();

        public string DisplayTemplate { get; set; }

        public bool IsTaxonomyItemDefinition { get; set; }

        public bool IsPathEnabledDefinition { get; set; }

        public bool IsManualSortingAllowed { get; set; }

        public bool IsSystemOwned { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}}}";

        public IPropertyDefinition GetPropertyDefinition(string name)
        {
            // The full list is rebuilt on every call, and the first case-insensitive match in
            // group order wins; for example "title" finds "Title". Returns null when no property
            // has that name.
            return GetPropertyDefinitions().FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public T GetPropertyDefinition<T>(string name)
            where T : IPropertyDefinition
        {
            // Casting through object allows the conversion to the generic T; a null result stays
            // null, and a definition of another concrete type throws InvalidCastException.
            return (T)(object)GetPropertyDefinition(name);
        }

        public IList<IPropertyDefinition> GetPropertyDefinitions()
        {
            var props = new List<IPropertyDefinition>();

            foreach (var @group in MemberGroups)
            {
                foreach (var memberDef in @group.MemberDefinitions)
                {
                    if (memberDef.DefinitionType == MemberDefinitionType.Property)
                    {
                        // The cast relies on every member tagged as Property also implementing
                        // IPropertyDefinition.
                        props.Add((IPropertyDefinition)memberDef);
                    }
                }
            }

            return props;
        }

        public IRelationDefinition GetRelationDefinition(string name, RelationRole role)
        {
            // Both name and role must match, so a self-referencing relation with the same name in
            // the Parent and Child roles yields two separate definitions.
            return GetRelationDefinitions().FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && x.Role == role);
        }

        public IList<IRelationDefinition> GetRelationDefinitions()
        {
            var rels = new List<IRelationDefinition>();

            foreach (var @group in MemberGroups)
            {
                foreach (var memberDef in @group.MemberDefinitions)
                {
                    if (memberDef.DefinitionType == MemberDefinitionType.Relation)
                    {
                        rels.Add((IRelationDefinition)memberDef);
                    }
                }
            }

            return rels;
        }
    }
}
