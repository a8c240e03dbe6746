namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// The valid operators for composite filters.
    /// </summary>
    public enum CompositeFilterOperator
    {
        /// <summary>
        /// The and operator.
        /// </summary>
        And,

        /// <summary>
        /// The or operator.
        /// </summary>
        Or
    }
}
