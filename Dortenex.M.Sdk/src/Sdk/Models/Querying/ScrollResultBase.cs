using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// A basic implementation of <see cref="IScrollResult"/>.
    /// </summary>
    /// <typeparam name="T">ype of result items in <see cref="QueryResultBase{T}.Items"/>.</typeparam>
    public abstract class ScrollResultBase<T> : QueryResultBase<T>, IScrollResult
    {
        /// <inheritdoc />
        /// <summary>
        /// Retrieves the ScrollId.
        /// </summary>
        /// <returns>The ScrollId.</returns>
        public string ScrollId { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="ScrollResultBase{T}"/> class.
        /// </summary>
        /// <param name="scrollId">The id of the scroll containing this result.</param>
        /// <param name="items">The result items.</param>
        /// <param name="totalItems">The total number of results for the query.</param>
        /// <param name="offset">The requested offset into the result set.</param>
        protected ScrollResultBase(string scrollId, IEnumerable<T> items, long totalItems, long offset)
            : base(items, totalItems, offset)
        {
            // A null, empty or blank scroll id is rejected, because continuing a scroll needs it.
            SdkGuard.NotNullOrWhiteSpace(nameof(scrollId), scrollId);

            ScrollId = scrollId;
        }
    }
}
