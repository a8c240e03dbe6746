using System;
using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Base class for all data sources.
    /// </summary>
    /// <seealso cref="IDataSource" />
    /// <seealso cref="IResource" />
    public abstract class DataSourceBase : IDataSource
    {
        /// <summary>
        /// Gets the type of data source.
        /// </summary>
        /// <value>The type.</value>
        public abstract DataSourceType Type { get; }

        /// <summary>
        /// Gets the name.
        /// Must be an unique name for all <see cref="IResource"/>s of the same type.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the identifier of the user that created the resource.
        /// </summary>
        /// <value>The created by.</value>
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Gets the date this resource has been created.
        /// </summary>
        /// <value>The created on.</value>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Gets the identifier of the user that modified the resource.
        /// </summary>
        /// <value>The modified by.</value>
        public long? ModifiedBy { get; set; }

        /// <summary>
        /// Gets the date this resource was last modified.
        /// </summary>
        /// <value>The modified on.</value>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDataSource" /> is owned by the system.
        /// </summary>
        /// <value><c>true</c> if the resource is owned by the system; otherwise, <c>false</c>.</value>
        public bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets the culture aware labels of all <see cref="T:Dortenex.M.Sdk.Contracts.Base.IDataSourceValue" />s in the list.
        /// </summary>
        /// <value>The labels.</value>
        /// <remarks>
        /// The culture keys will not contain <see cref="CultureInfo.InvariantCulture" /> or cultures that have a neutral region.
        /// </remarks>
        public IDictionary<CultureInfo, string> Labels { get; protected set; }

        /// <summary>
        /// Returns all values as <see cref="IList{T}" />
        /// </summary>
        /// <returns><see cref="IList{T}" /> of all values in the collection.</returns>
        public abstract IList<IDataSourceValue> GetDataSourceValues();
    }
}
