using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Base.Querying;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Basic implementation of <see cref="IQueryIterator{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IQueryResult"/> the iterator will iterate over.</typeparam>
    public abstract class QueryIteratorBase<T> : IQueryIterator<T> where T : class, IQueryResult
    {
        private readonly Query _query;

        /// <summary>
        /// Retrieves the current query result of type <typeparamref name="T"/>.
        /// </summary>
        public T Current { get; private set; }

        object IIterator.Current => Current;

        /// <summary>
        /// Initializes a new instance of <see cref="QueryIteratorBase{T}"/>.
        /// </summary>
        protected QueryIteratorBase(Query query)
        {
            SdkGuard.NotNull(nameof(query), query);

            // The query is copied so that changes to Skip made while paging stay inside this
            // iterator.
            _query = query.Copy();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="QueryIteratorBase{T}"/>.
        /// </summary>
        /// <param name="query">The <see cref="Query"/> to iterate.</param>
        /// <param name="result">The <see cref="IQueryResult"/> to start iterating on.</param>
        protected QueryIteratorBase(Query query, T result)
            : this(query)
        {
            SdkGuard.NotNull(nameof(result), result);

            // The given result becomes Current, so the first move is worked out from its offset
            // and item count.
            Current = result;
        }

        /// <summary>
        /// Method to determine if the current query can move into the previous page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to previous page; <see langword="False"/> otherwise.</returns>
        public bool CanMovePrevious()
        {
            // Paging back is possible only while the offset is above 0. With no current result it
            // is not possible.
            return QueryResultPagingManager.CanMovePrevious(Current);
        }

        /// <summary>
        /// Method to determine if the current query can move into the next page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to next page; <see langword="False"/> otherwise.</returns>
        public bool CanMoveNext()
        {
            // This is true before the first page is fetched, and afterwards only while the total
            // is larger than offset plus item count.
            return QueryResultPagingManager.CanMoveNext(Current);
        }

        /// <summary>
        /// Method to move the current query into the previous page asynchronously.
        /// This will update the <see cref="Current"/> property with the previous query result 
        /// and return <see langword="True"/>. If it is not possible to update the query result will 
        /// return <see langword="False"/>.
        /// </summary>
        /// <returns><see langword="True"/> if query could be moved into previous page; <see langword="False"/> otherwise.</returns>
        public async Task<bool> MovePreviousAsync()
        {
            if (!CanMovePrevious())
            {
                return false;
            }

            // The skip goes back by the query's take and stops at 0. With offset 10 and take 20 it
            // is 0.
            _query.Skip = (int)QueryResultPagingManager.GetOffsetPreviousPage(Current, _query.Take);
            Current = await GetResultAsync(_query)
                .ConfigureAwait(false);

            return true;
        }

        /// <summary>
        /// Method to move the current query into the next page asynchronously.
        /// This will update the <see cref="Current"/> property with the next query result 
        /// and return <see langword="True"/>. If it is not possible to update the query result will 
        /// return <see langword="False"/>.
        /// </summary>
        /// <returns><see langword="True"/> if query could be moved into next page; <see langword="False"/> otherwise.</returns>
        public async Task<bool> MoveNextAsync()
        {
            if (!CanMoveNext())
            {
                return false;
            }

            // The skip is the offset plus the item count. The cast to int overflows for offsets
            // above int.MaxValue.
            _query.Skip = (int) QueryResultPagingManager.GetOffsetNextPage(Current);
            // Current changes only when the fetch completes. If the fetch throws, Current is kept
            // but Skip has already been changed.
            Current = await GetResultAsync(_query)
                .ConfigureAwait(false);

            return true;
        }

        /// <summary>
        /// Resets the <see cref="Current"/> property to <see langword="null"/>.
        /// </summary>
        public void Reset()
        {
            // After a reset, MoveNextAsync fetches from offset 0 again.
            Current = null;
        }

        protected abstract Task<T> GetResultAsync(Query query);
    }
}
