namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a hierarchical data source.
    /// </summary>
    public interface IHierarchicalDataSource : IDataSource<IHierarchicalDataSourceValue>
    {
    }
}
