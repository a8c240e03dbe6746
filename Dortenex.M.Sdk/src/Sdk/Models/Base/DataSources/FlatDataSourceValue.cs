using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Represents a single value in a <see cref="FlatDataSource" />.
    /// </summary>
    /// <remarks>The value identity is the combination of the property name and value in the data source properties.</remarks>
    /// <seealso cref="DataSourceValueBase" />
    /// <seealso cref="IFlatDataSourceValue" />
    public class FlatDataSourceValue : DataSourceValueBase, IFlatDataSourceValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataSourceValue" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public FlatDataSourceValue(string identifier)
            : base(identifier)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataSourceValue" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="labels">The labels.</param>
        public FlatDataSourceValue(string identifier, IDictionary<CultureInfo, string> labels)
            : base(identifier, labels)
        {
        }
    }
}
