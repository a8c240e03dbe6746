using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an id query result.
    /// </summary>
    public interface IIdQueryResult : IQueryResult<long>
    {
        /// <summary>
        /// Creates an id iterator over this id query result.
        /// </summary>
        IIdIterator CreateIterator();
    }
}
