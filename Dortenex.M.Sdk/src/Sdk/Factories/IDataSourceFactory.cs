using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Factories
{
    /// <summary>
    /// Creates named data sources, either flat or hierarchical.
    /// </summary>
    public interface IDataSourceFactory
    {
        /// <returns>A flat data source with the given name.</returns>
        IFlatDataSource CreateFlatDataSource(string name);

        /// <returns>A hierarchical data source with the given name.</returns>
        IHierarchicalDataSource CreateHierarchicalDataSource(string name);
    }
}
