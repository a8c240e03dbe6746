using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Represents a primary value in a <see cref="HierarchicalDataSource" />, which is associated with a number of secondary values.
    /// </summary>
    /// <remarks>
    /// The value identity is the combination of the property name and the primary value in the data source properties.
    /// </remarks>
    /// <seealso cref="DataSourceValueBase" />
    /// <seealso cref="IHierarchicalDataSourceValue" />
    public class HierarchicalDataSourceValue : DataSourceValueBase, IHierarchicalDataSourceValue
    {
        /// <summary>
        /// Gets the hierarchically ordered list of secondary <see cref="IDataSourceValue"/>s attached to this instance.
        /// </summary>
        /// <value>The dependent values.</value>
        public IList<IHierarchicalDataSourceValue> Values { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalDataSourceValue" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public HierarchicalDataSourceValue(string identifier)
            : base(identifier)
        {
            // Starts with no secondary values, so Values is never null.
            Values = new List<IHierarchicalDataSourceValue>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalDataSourceValue" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="labels">The labels.</param>
        /// <param name="values">The values.</param>
        public HierarchicalDataSourceValue(string identifier, IDictionary<CultureInfo, string> labels, IList<IHierarchicalDataSourceValue> values)
            : base(identifier, labels)
        {
            // Each secondary value must be non-null.
            SdkGuard.NotNullEach(nameof(values), values);

            // Keeps the caller's list, so changes the caller makes later are seen here.
            Values = values;
        }
    }
}
