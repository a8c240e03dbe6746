using System;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Framework.Essentials.LoadConfigurations;

namespace Dortenex.M.Sdk.Models.Querying
{
    /// <summary>
    /// Basic implementation of <see cref="IScroller"/>.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IScrollResult"/> the scroller iterates over.</typeparam>
    public abstract class ScrollerBase<T> : IScroller<T> where T : class, IScrollResult
    {
        private readonly IScrollEngine<T> _engine;
        private readonly TimeSpan _scrollTime;
        private readonly IQueryLoadConfiguration _loadConfiguration;

        /// <summary>
        /// Retrieves the <see cref="Query"/> the scroller iterates over.
        /// </summary>
        protected Query Query { get; }

        /// <summary>
        /// Gets the current <see cref="IScrollResult"/>.
        /// </summary>
        public T Current { get; protected set; }

        IScrollResult IScroller.Current => Current;

        /// <summary>
        /// Initializes a new instance of <see cref="ScrollerBase{T}"/>.
        /// </summary>
        /// <param name="engine">The <see cref="IScrollEngine{T}"/> used to scroll through query results.</param>
        /// <param name="query">The <see cref="Query"/> to iterate over.</param>
        /// <param name="loadConfiguration"></param>
        /// <param name="scrollTime">The <see cref="TimeSpan"/> after which that server closes the scroll.</param>
        protected ScrollerBase(IScrollEngine<T> engine, Query query, IQueryLoadConfiguration loadConfiguration, TimeSpan scrollTime)
        {
            SdkGuard.NotNull(nameof(engine), engine);
            SdkGuard.NotNull(nameof(query), query);
            SdkGuard.NotNull(nameof(loadConfiguration), loadConfiguration);
            // The scroll time must be greater than zero.
            SdkGuard.StrictlyPositive(nameof(scrollTime), scrollTime);

            _engine = engine;
            _loadConfiguration = loadConfiguration;
            _scrollTime = scrollTime;
            // The query is copied so that setting ScrollTime, and any later changes made by
            // subclasses, stay off the caller's query.
            Query = query.Copy();
            // The server keeps the scroll open for this time after each request, and every
            // continue request sends the same time again.
            Query.ScrollTime = _scrollTime;
        }

        /// <summary>
        /// Method to determine if the current scroller can move into the next batch.
        /// It also verifies if this operation is possible with in current batch.
        /// </summary>
        /// <returns><see langword="True"/> if scroller can move to next batch; <see langword="False"/> otherwise.</returns>
        public bool CanMoveNext()
        {
            // True while Current is null, but MoveNextAsync handles that case by starting a
            // scroll.
            return QueryResultPagingManager.CanMoveNext(Current);
        }

        /// <summary>
        /// Method to move the current scroller into the next batch asynchronously.
        /// This will update the <see cref="Current"/> property with the next batch 
        /// and return <see langword="True"/>. If it is not possible to update the batch then return <see langword="False"/>.
        /// </summary>
        /// <returns><see langword="True"/> if the current scroller could be moved into next batch; <see langword="False"/> otherwise.</returns>
        public async Task<bool> MoveNextAsync()
        {
            // The first call starts a scroll from the query, and every later call continues it
            // with the scroll id of the previous batch.
            if (Current == null)
            {
                Current = await _engine.StartScrollAsync(Query, _loadConfiguration)
                    .ConfigureAwait(false);
            }
            else if (CanMoveNext())
            {
                // The offset is the previous offset plus its item count. With offset 100 and 100
                // items it is 200. The cast to int truncates offsets above int.MaxValue.
                var offsetNext = (int)QueryResultPagingManager.GetOffsetNextPage(Current);

                Current = await _engine.ContinueScrollAsync(
                        Current.ScrollId,
                        _scrollTime,
                        _loadConfiguration,
                        offsetNext
                    ).ConfigureAwait(false);
            }
            else
            {
                // Returns false once the total is no larger than offset plus item count. Only
                // Reset starts the scroll again.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the <see cref="Current"/> property to <see langword="null"/>.
        /// </summary>
        public void Reset()
        {
            // The server-side scroll is not closed here. The next MoveNextAsync starts a new
            // scroll.
            Current = null;
        }
    }
}
