using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an entity definition query result.
    /// </summary>
    public interface IEntityDefinitionQueryResult : IQueryResult<IEntityDefinition>
    {
        /// <summary>
        /// Creates an entity definition iterator over this entity definition query result.
        /// </summary>
        IEntityDefinitionIterator CreateIterator();
    }
}
