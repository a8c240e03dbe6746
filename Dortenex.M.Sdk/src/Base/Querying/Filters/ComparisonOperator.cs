namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents an operator type for comparing objects with eachother.
    /// </summary>
    public enum ComparisonOperator
    {
        /// <summary>
        /// Indicates the objects must be equal to eachother.
        /// </summary>
        Equals,

        /// <summary>
        /// Indicates the objects must not be equal to eachother.
        /// </summary>
        NotEquals,

        /// <summary>
        /// Indicates the object must be greater than the other.
        /// </summary>
        Gt,

        /// <summary>
        /// Indicates the object must be less than the other.
        /// </summary>
        Lt,

        /// <summary>
        /// Indicates the object must be less than or equal to the other.
        /// </summary>
        Lte,

        /// <summary>
        /// Indicates the object must be greater than or equal to the other.
        /// </summary>
        Gte,

        /// <summary>
        /// Indicates the object must contain the other.
        /// </summary>
        Contains,

        /// <summary>
        /// Indicates the object must start with the other.
        /// </summary>
        StartsWith,

        /// <summary>
        /// Indicates the object must end with the other.
        /// </summary>
        EndsWith
    }
}
