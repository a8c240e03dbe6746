using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying.Generic
{
    /// <summary>
    /// Represents the result of a call to the scrolled query API.
    /// </summary>
    public interface IScrollResult<T> : IScrollResult, IQueryResult<T>
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        new IList<T> Items { get; }
    }
}
