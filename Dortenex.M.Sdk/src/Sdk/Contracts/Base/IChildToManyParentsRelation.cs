using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a child to many parents relation.
    /// </summary>
    public interface IChildToManyParentsRelation : IChildRelation, IToManyRelation
    {
        /// <summary>
        /// Gets the collection of identifiers of the parent entities that belong to a parent entity within this relation.
        /// </summary>
        IList<long> Parents { get; }
    }
}
