/*
 * Common base for property and relation instances on an entity: a name, a kind supplied by the
 * subclass, and dirty-tracking hooks that each subclass implements.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.DirtyTracking;

namespace Dortenex.M.Sdk.Models.Base
{
    public abstract class MemberBase : IMember, IDirtyTracking
    {
        public abstract MemberDefinitionType DefinitionType { get; }

        public string Name { get; set; }

        public abstract bool IsDirty { get; }

        public bool IsTracking { get; set; }

        public abstract void StartTracking();

        public abstract void MarkClean();
    }
}
