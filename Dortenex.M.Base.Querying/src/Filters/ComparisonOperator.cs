namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Comparison operators for filters.
    /// </summary>
    public enum ComparisonOperator
    {
        /// <summary>
        /// The equals operator: ()='{value}'
        /// </summary>
        Equals,

        /// <summary>
        /// The not equals operator: ()!='{value}'
        /// </summary>
        NotEquals,

        /// <summary>
        /// The greater-than operator: ()&gt;{value}
        /// </summary>
        Gt,

        /// <summary>
        /// The less-than operator: ()&lt;{value}
        /// </summary>
        Lt,

        /// <summary>
        /// The less-than or equal operator: ()&lt;=({value})
        /// </summary>
        Lte,

        /// <summary>
        /// The greater-than or equal operator: ()&gt;=({value})
        /// </summary>
        Gte,

        /// <summary>
        /// The contains operator: ()like('{value}')
        /// </summary>
        Contains,

        /// <summary>
        /// The starts with operator: ()like('{value}%')
        /// </summary>
        StartsWith,

        /// <summary>
        /// The ends with operator: ()like('%{value}')
        /// </summary>
        EndsWith
    }
}
