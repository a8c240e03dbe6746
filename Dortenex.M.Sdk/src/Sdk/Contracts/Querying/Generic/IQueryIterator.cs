using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Contracts.Querying.Generic
{
    /// <summary>
    /// Represents a query result iterator.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    public interface IQueryIterator<T> : IIterator where T : IQueryResult
    {
        /// <summary>
        /// Gets the currently iterated item.
        /// </summary>
        T Current { get; }
    }
}
