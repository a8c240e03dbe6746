using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a data source.
    /// </summary>
    public interface IDataSource : IResource
    {
        /// <summary>
        /// Gets the unique name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Specifies whether the data source is system data.
        /// </summary>
        bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets the labels.
        /// </summary>
        IDictionary<CultureInfo, string> Labels { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        DataSourceType Type { get; }

        /// <summary>
        /// Gets the data source values.
        /// </summary>
        IList<IDataSourceValue> GetDataSourceValues();
    }

    /// <summary>
    /// Represents a typed data source.
    /// </summary>
    /// <typeparam name="T">The type.</typeparam>
    public interface IDataSource<T> : IDataSource where T : IDataSourceValue
    {
        /// <summary>
        /// Gets the values.
        /// </summary>
        IList<T> Values { get; }
    }
}
