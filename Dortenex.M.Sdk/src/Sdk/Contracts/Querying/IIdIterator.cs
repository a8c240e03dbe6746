using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an iterator over id query results.
    /// </summary>
    public interface IIdIterator : IQueryIterator<IIdQueryResult>
    {
    }
}
