namespace Dortenex.M.Sdk.Contracts.Querying.Generic
{
    /// <summary>
    /// Represents a typed scroller.
    /// </summary>
    /// <typeparam name="T">The scroll result type.</typeparam>
    public interface IScroller<T> : IScroller where T : class, IScrollResult
    {
        /// <summary>
        /// Gets the result of the scroll operation which is retrieved on a call to <see cref="IScroller.MoveNextAsync"/>.
        /// </summary>
        new T Current { get; }
    }
}
