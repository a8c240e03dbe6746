using Dortenex.M.Sdk.Contracts.Querying.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an iterator over entity definition query results.
    /// </summary>
    public interface IEntityDefinitionIterator : IQueryIterator<IEntityDefinitionQueryResult>
    {
    }
}
