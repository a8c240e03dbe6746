using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base.DataSources.Generic;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Represents a flat data source. In other words, all values are grouped together.
    /// IE: French bulldogs, Yorkshire Terriers, etc.
    /// </summary>
    /// <seealso cref="Models.Base.DataSources.Generic.DataSourceBase{IFlatDataSourceValue}" />
    /// <seealso cref="Contracts.Base.IFlatDataSource" />
    public class FlatDataSource : DataSourceBase<IFlatDataSourceValue>, IFlatDataSource
    {
        /// <summary>
        /// Gets the type of data source.
        /// </summary>
        /// <value>The type.</value>
        public override DataSourceType Type => DataSourceType.Flat;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataSource" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public FlatDataSource(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataSource" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="labels">The labels.</param>
        /// <param name="values">The values.</param>
        public FlatDataSource(string name, IDictionary<CultureInfo, string> labels, IList<IFlatDataSourceValue> values)
            : base(name, labels, values)
        {
        }
    }
}
