namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a flat data source.
    /// </summary>
    public interface IFlatDataSource : IDataSource<IFlatDataSourceValue>
    {
    }
}
