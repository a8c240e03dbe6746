using System;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a primitive data type.
    /// </summary>
    public enum FilterDataType
    {
        /// <summary>
        /// Represents no type.
        /// </summary>
        None,

        /// <summary>
        /// Represents a <see cref="string"/>.
        /// </summary>
        String,

        /// <summary>
        /// Represents a <see cref="int"/>.
        /// </summary>
        Int,

        /// <summary>
        /// Represents a <see cref="long"/>.
        /// </summary>
        Long,

        /// <summary>
        /// Represents a <see cref="decimal"/>.
        /// </summary>
        Decimal,

        /// <summary>
        /// Represents a <see cref="float"/>.
        /// </summary>
        Float,

        /// <summary>
        /// Represents a <see cref="DateTime"/>.
        /// </summary>
        DateTime,

        /// <summary>
        /// Represents a <see cref="DateTimeOffset"/>.
        /// </summary>
        DateTimeOffset,

        /// <summary>
        /// Represents a <see cref="bool"/>.
        /// </summary>
        Bool
    }
}
