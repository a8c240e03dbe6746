using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents an iterator over a set of items.
    /// </summary>
    public interface IIterator
    {
        /// <summary>
        /// Gets the currently iterated item.
        /// </summary>
        object Current { get; }

        /// <summary>
        /// Gets a value that indicates whether you can advance the iterator to the next item.
        /// </summary>
        bool CanMoveNext();

        /// <summary>
        /// Gets a value that indicates whether you can advance the iterator to the previous item.
        /// </summary>
        bool CanMovePrevious();

        /// <summary>
        /// Advances the iterator to the next item asynchronously.
        /// </summary>
        Task<bool> MoveNextAsync();

        /// <summary>
        /// Advances the iterator to the previous item asynchronously.
        /// </summary>
        Task<bool> MovePreviousAsync();

        /// <summary>
        /// Resets the iterator by positioning it onto the first item.
        /// </summary>
        void Reset();
    }
}
