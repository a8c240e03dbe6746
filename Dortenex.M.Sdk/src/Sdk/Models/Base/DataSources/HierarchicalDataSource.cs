using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base.DataSources.Generic;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Represents a hierarchical data source. In other words, consists of a primary value and a list of secondary options.
    /// IE: Dogs -> French bulldogs, Dachshund, Yorkshire Terriers, etc.
    /// </summary>
    /// <seealso cref="DataSourceBase{IHierarchicalDataSourceValue}" />
    /// <seealso cref="IHierarchicalDataSource" />
    public class HierarchicalDataSource : DataSourceBase<IHierarchicalDataSourceValue>, IHierarchicalDataSource
    {
        /// <summary>
        /// Gets the type of data source.
        /// </summary>
        /// <value>The type.</value>
        public override DataSourceType Type => DataSourceType.Hierarchical;

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalDataSource" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public HierarchicalDataSource(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalDataSource" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="labels">The labels.</param>
        /// <param name="values">The values.</param>
        public HierarchicalDataSource(string name, IDictionary<CultureInfo, string> labels, IList<IHierarchicalDataSourceValue> values)
            : base(name, labels, values)
        {
        }
    }
}
