/*
 * Supplies derived factories with two creation methods, each returning a new flat or hierarchical
 * data source built from the given name alone.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Models.Base.DataSources;

namespace Dortenex.M.Sdk.Models.Factories
{
    public abstract class DataSourceFactoryBase : IDataSourceFactory
    {
        public IFlatDataSource CreateFlatDataSource(string name)
        {
            return new FlatDataSource(name);
        }

        public IHierarchicalDataSource CreateHierarchicalDataSource(string name)
        {
            return new HierarchicalDataSource(name);
        }
    }
}
