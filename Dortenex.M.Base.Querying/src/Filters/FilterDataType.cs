namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// An enumeration of all supported filter data-types.
    /// </summary>
    public enum FilterDataType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// The string data-type.
        /// </summary>
        String,

        /// <summary>
        /// The int data-type.
        /// </summary>
        Int,

        /// <summary>
        /// The long data-type.
        /// </summary>
        Long,

        /// <summary>
        /// The decimal data-type.
        /// </summary>
        Decimal,

        /// <summary>
        /// The float data-type.
        /// </summary>
        Float,

        /// <summary>
        /// The datetime data-type.
        /// </summary>
        DateTime,

        /// <summary>
        /// The datetimeoffset data-type.
        /// </summary>
        DateTimeOffset,

        /// <summary>
        /// The boolean data-type.
        /// </summary>
        Bool
    }
}
