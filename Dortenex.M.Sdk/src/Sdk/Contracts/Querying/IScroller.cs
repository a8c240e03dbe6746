using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents a scroller over the search results.
    /// </summary>
    public interface IScroller
    {
        /// <summary>
        /// Gets the result of the scroll operation which is retrieved on a call to <see cref="MoveNextAsync"/>.
        /// </summary>
        IScrollResult Current { get; }

        /// <summary>
        /// Gets a value that indicates whether the scroller can retrieve another page.
        /// </summary>
        bool CanMoveNext();

        /// <summary>
        /// Retrieves the next page asynchronously and advances the scroller to the position of that page.
        /// </summary>
        Task<bool> MoveNextAsync();

        /// <summary>
        /// Resets the scroller by clearing all related properties that allow to move to the next page.
        /// </summary>
        void Reset();
    }
}
