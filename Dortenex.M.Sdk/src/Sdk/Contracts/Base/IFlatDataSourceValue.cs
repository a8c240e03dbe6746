namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a value of a flat data source.
    /// </summary>
    public interface IFlatDataSourceValue : IDataSourceValue
    {
    }
}
