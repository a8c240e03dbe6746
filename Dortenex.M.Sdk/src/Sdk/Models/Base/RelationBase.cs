/*
 * Base for entity relation values. A non-blank name is fixed at construction, and the Relation
 * kind is always reported. Subclasses supply the role, the type name used in the debugger view,
 * and access to related ids through get, set and clear.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class RelationBase : MemberBase, IRelation
    {
        public abstract RelationRole Role { get; }

        public override MemberDefinitionType DefinitionType => MemberDefinitionType.Relation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}.{GetTypeName()}}}";

        protected RelationBase(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            Name = name;
        }

        public abstract IList<long> GetIds();

        public abstract void SetIds(IEnumerable<long> ids);

        public abstract void Clear();

        protected abstract string GetTypeName();
    }
}
