using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Basic implementation of <see cref="IQueryIterator{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IQueryResult"/> the iterator will iterate over.</typeparam>
    public abstract class LoadingQueryIteratorBase<T> : IQueryIterator<T> where T : class, IQueryResult
    {
        private readonly Query _query;
        private readonly IEntityLoadConfiguration _loadConfiguration;

        /// <summary>
        /// Retrieves the current query result of type <typeparamref name="T"/>.
        /// </summary>
        public T Current { get; private set; }

        /// <summary>
        /// The non-generic interface sees the same Current object as the typed property.
        /// </summary>
        object IIterator.Current => Current;

        /// <summary>
        /// Initializes a new instance of <see cref="LoadingQueryIteratorBase{T}"/>.
        /// </summary>
        protected LoadingQueryIteratorBase(Query query, IEntityLoadConfiguration loadConfiguration)
        {
            SdkGuard.NotNull(nameof(query), query);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            
            // The query is copied because paging writes Skip on it, and those writes must not
            // reach the caller's query.
            _query = query.Copy();
            _loadConfiguration = loadConfiguration;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LoadingQueryIteratorBase{T}"/>.
        /// </summary>
        /// <param name="query">The <see cref="Query"/> to iterate.</param>
        /// <param name="result">The <see cref="IQueryResult"/> to start iterating on.</param>
        protected LoadingQueryIteratorBase(Query query, IEntityLoadConfiguration loadConfiguration, T result)
            : this(query, loadConfiguration)
        {
            SdkGuard.NotNull(nameof(result), result);

            // Starting from a given result lets paging go in both directions from its offset and
            // item count.
            Current = result;
        }

        /// <summary>
        /// Method to determine if the current query can move into the previous page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to previous page; <see langword="False"/> otherwise.</returns>
        public bool CanMovePrevious()
        {
            // Returns false while Current is null, so an iterator with no result cannot move back.
            return QueryResultPagingManager.CanMovePrevious(Current);
        }

        /// <summary>
        /// Method to determine if the current query can move into the next page.
        /// It also verifies if this operation is possible within current result.
        /// </summary>
        /// <returns><see langword="True"/> if iterator can move to next page; <see langword="False"/> otherwise.</returns>
        public bool CanMoveNext()
        {
            // Returns true while Current is null, so the first MoveNextAsync fetches the page at
            // offset 0.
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

            // The skip is the current offset less the query's take, never below 0. With offset 40
            // and take 20 it is 20. The cast to int truncates offsets above int.MaxValue.
            _query.Skip = (int)QueryResultPagingManager.GetOffsetPreviousPage(Current, _query.Take);
            // Current is replaced only when the fetch succeeds. If it throws, Current stays as it
            // was, but Skip has already changed.
            Current = await GetResultAsync(_query, _loadConfiguration)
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

            // The skip is the current offset plus the item count. With offset 40 and 20 items it
            // is 60, and it is 0 when Current is null.
            _query.Skip = (int)QueryResultPagingManager.GetOffsetNextPage(Current);
            Current = await GetResultAsync(_query, _loadConfiguration)
                .ConfigureAwait(false);

            return true;
        }

        /// <summary>
        /// Resets the <see cref="Current"/> property to <see langword="null"/>.
        /// </summary>
        public void Reset()
        {
            // After a reset the next MoveNextAsync starts again at offset 0, and MovePreviousAsync
            // returns false.
            Current = null;
        }

        /// <summary>
        /// The query passed in is the iterator's own copy, with Skip set for the page to fetch.
        /// </summary>
        protected abstract Task<T> GetResultAsync(Query query, IEntityLoadConfiguration loadConfiguration);
    }
}
