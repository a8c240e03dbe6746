using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a data source value or a top level value of a hierarchical data source.
    /// </summary>
    public interface IDataSourceValue
    {
        /// <summary>
        /// Gets the unique identifier within the associated data source.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Gets the labels that should be used to represent the value mapped to their respective locales.
        /// </summary>
        IDictionary<CultureInfo, string> Labels { get; }
    }
}
