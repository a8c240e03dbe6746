using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying.Generic
{
    /// <summary>
    /// Represents a query result.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    public interface IQueryResult<T> : IQueryResult
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        new IList<T> Items { get; }
    }
}
