using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an iterator over entity query results.
    /// </summary>
    public interface IEntityIterator : IQueryIterator<IEntityQueryResult>
    {
    }
}
