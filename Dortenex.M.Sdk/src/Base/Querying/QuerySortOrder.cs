namespace Dortenex.M.Base.Querying
{
    /// <summary>
    /// Represents the different order directions of a query sorted by a specific property.
    /// </summary>
    public enum QuerySortOrder
    {
        /// <summary>
        /// Sorts the query result in a descending direction.
        /// </summary>
        Desc,

        /// <summary>
        /// Sorts the query result in a ascending direction.
        /// </summary>
        Asc
    }
}
