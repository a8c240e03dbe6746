using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Basic implementation of <see cref="IQueryIterator{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IQueryResult"/> the iterator will iterate over.</typeparam>
    public abstract class SkipTakeIteratorBase<T> : IQueryIterator<T> where T : class, IQueryResult
    {
        private readonly long _pageSize;

        /// <summary>
        /// Retrieves the current query result of type <typeparamref name="T"/>.
        /// </summary>
        public T Current { get; private set; }

        object IIterator.Current => Current;

        /// <summary>
        /// Initializes a new instance of <see cref="SkipTakeIteratorBase{T}"/>.
        /// </summary>
        /// <param name="pageSize">The pagesize to use when iterating.</param>
        protected SkipTakeIteratorBase(long pageSize)
        {
            // A page size of 0 or less is rejected.
            SdkGuard.GreaterThan(nameof(pageSize), pageSize, 0);

            _pageSize = pageSize;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SkipTakeIteratorBase{T}"/>.
        /// </summary>
        /// <param name="result">The <see cref="IQueryResult"/> to start iterating on.</param>
        protected SkipTakeIteratorBase(T result)
        {
            SdkGuard.NotNull(nameof(result), result);

            // The page size is the item count of the starting result, or 50 when it is empty. A
            // short last page therefore gives small pages from then on.
            _pageSize = QueryResultPagingManager.GetIterationPagesize(result);
            Current = result;
        }

        /// <summary>
        /// Method to determine if the current query can move into the previous page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to previous page; <see langword="False"/> otherwise.</returns>
        public bool CanMovePrevious()
        {
            return QueryResultPagingManager.CanMovePrevious(Current);
        }

        /// <summary>
        /// Method to determine if the current query can move into the next page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to next page; <see langword="False"/> otherwise.</returns>
        public bool CanMoveNext()
        {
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

            // The skip steps back by _pageSize, the number of items the fetch takes. The cast to
            // int truncates offsets above int.MaxValue.
            var offsetPrevious = (int)QueryResultPagingManager.GetOffsetPreviousPage(Current, _pageSize);
            Current = await GetResultAsync(offsetPrevious, _pageSize)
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

            // With Current null the skip is 0, which starts from the first page. Otherwise it is
            // the offset plus the item count.
            var offsetNext = (int)QueryResultPagingManager.GetOffsetNextPage(Current); 
            Current = await GetResultAsync(offsetNext, _pageSize)
                .ConfigureAwait(false);

            return true;
        }

        /// <summary>
        /// Resets the <see cref="Current"/> property to <see langword="null"/>.
        /// </summary>
        public void Reset()
        {
            // The page size is kept across a reset, so the next move fetches from offset 0 with
            // the same size.
            Current = null;
        }

        protected abstract Task<T> GetResultAsync(long skip, long take);
    }
}
