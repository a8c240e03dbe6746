namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents an operator type for filtering objects.
    /// </summary>
    public enum CompositeFilterOperator
    {
        /// <summary>
        /// The filters are sent to having 'AND' statements between them.
        /// </summary>
        And,

        /// <summary>
        /// The filters are sent to having 'OR' statements between them.
        /// </summary>
        Or
    }
}
