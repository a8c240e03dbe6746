using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a child value of a top level value of a hierarchical data source.
    /// </summary>
    public interface IHierarchicalDataSourceValue : IDataSourceValue
    {
        /// <summary>
        /// Gets the collection of child value of this hierarchical data source value.
        /// </summary>
        IList<IHierarchicalDataSourceValue> Values { get; }
    }
}
