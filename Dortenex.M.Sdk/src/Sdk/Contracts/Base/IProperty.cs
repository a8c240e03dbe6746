using System;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a property.
    /// </summary>
    public interface IProperty : IMember
    {
        /// <summary>
        /// Gets the data type.
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// Gets a value indicating whether the property is defined per culture.
        /// </summary>
        bool IsMultiLanguage { get; }
    }
}
