using Dortenex.M.Sdk.Contracts.DirtyTracking;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents an entity member, which can be a property or relation.
    /// </summary>
    public interface IMember : IDirtyTracking
    { 
        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the definition type of the member.
        /// </summary>
        MemberDefinitionType DefinitionType { get; }
    }
}
