namespace Dortenex.M.Sdk.Contracts.Querying
{
    /// <summary>
    /// Represents the result of a call to the scrolled query API.
    /// </summary>
    public interface IScrollResult : IQueryResult
    {
        /// <summary>
        /// Gets the scrollId which should be used to continue scrolling.
        /// </summary>
        string ScrollId { get; }
    }
}
