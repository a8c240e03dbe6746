using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents an abstraction for a query result.
    /// </summary>
    public interface IQueryResult
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        IList<object> Items { get; }

        /// <summary>
        /// Gets the total number of results.
        /// </summary>
        long TotalNumberOfResults { get; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        long Offset { get; set; }
    }
}
