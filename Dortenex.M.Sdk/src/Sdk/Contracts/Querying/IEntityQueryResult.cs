using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an entity query result.
    /// </summary>
    public interface IEntityQueryResult : IQueryResult<IEntity>
    {
        /// <summary>
        /// Creates an entity iterator over this entity query result.
        /// </summary>
        IEntityIterator CreateIterator();
    }
}
