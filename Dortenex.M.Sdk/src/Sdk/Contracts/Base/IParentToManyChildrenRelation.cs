using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a parent to many children relation.
    /// </summary>
    public interface IParentToManyChildrenRelation : IParentRelation, IToManyRelation
    {
        /// <summary>
        /// Gets the collection of identifiers of the child entities that belong to a child entity within this relation.
        /// </summary>
        IList<long> Children { get; }
    }
}
