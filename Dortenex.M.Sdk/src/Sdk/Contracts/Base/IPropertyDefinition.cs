using System;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the property definition type.
    /// </summary>
    public interface IPropertyDefinition : IMemberDefinition
    {
        /// <summary>
        /// Gets the data type.
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the property value is indexed.
        /// </summary>
        bool Indexed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property value cannot be null.
        /// </summary>
        bool IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property is multi language.
        /// </summary>
        bool IsMultiLanguage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property is multi valued.
        /// </summary>
        bool IsMultiValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property value should be unique across the application.
        /// </summary>
        bool IsUnique { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property should be boosted in the content index.
        /// </summary>
        bool Boost { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property should be included in the content index.
        /// </summary>
        bool IncludedInContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property value should be included in the completion index.
        /// </summary>
        bool IncludedInCompletion { get; set; }
    }
}
