namespace Dortenex.M.Base.Querying
{
    /// <summary>
    /// An enum containing the sort order.
    /// </summary>
    public enum QuerySortOrder
    {
        /// <summary>
        /// Sort in descending order.
        /// </summary>
        Desc = 0,

        /// <summary>
        /// Sort in ascending order.
        /// </summary>
        Asc = 1
    }
}
