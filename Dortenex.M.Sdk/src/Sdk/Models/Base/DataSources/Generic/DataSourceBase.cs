using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base.DataSources;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base.DataSources.Generic
{
    /// <summary>
    /// Base class for all types of <see cref="IDataSource{T}"/> implementations.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="IDataSourceValue"/> to contain.</typeparam>
    /// <seealso cref="DataSourceBase" />
    /// <seealso cref="IDataSource{T}" />
    public abstract class DataSourceBase<T> : DataSourceBase, IDataSource<T>
        where T : class, IDataSourceValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceBase{T}" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected DataSourceBase(string name)
            : this(name, new Dictionary<CultureInfo, string>(), new List<T>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceBase{T}" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="labels">The labels.</param>
        /// <param name="values">The values.</param>
        protected DataSourceBase(string name, IDictionary<CultureInfo, string> labels, IList<T> values)
        {
            // Checks run in this order, so a bad name is reported before any label or value
            // problem.
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNull(nameof(labels), labels);
            // Culture keys must be non-null and must not be the invariant culture or a neutral
            // culture.
            SdkGuard.NotNullOrInvariantCultureEach(nameof(labels.Keys), labels.Keys);
            SdkGuard.NotNullEach(nameof(values), values);

            Name = name;
            Labels = labels;
            // The caller's list is kept as is, so the caller and this source share the same
            // values.
            Values = values;
        }

        /// <summary>
        /// Gets the list of <see cref="T:Dortenex.M.Sdk.Contracts.Base.IDataSourceValue" />s within the definition.
        /// </summary>
        /// <value>The values.</value>
        public IList<T> Values { get; protected set; }

        /// <summary>
        /// Returns all values as <see cref="IList{T}" />
        /// </summary>
        /// <returns><see cref="IList{T}" /> of all values in the collection.</returns>
        public override IList<IDataSourceValue> GetDataSourceValues()
        {
            // Returns a new list on every call; adding to it does not change Values.
            return Values.Cast<IDataSourceValue>().ToList();
        }
    }
}
