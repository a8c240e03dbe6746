namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the value that determines the manner in which the data source values are organized.
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// The data source values are organized in a flat structure.
        /// </summary>
        Flat,

        /// <summary>
        /// The data source values are organized in a hierarchical structure.
        /// </summary>
        Hierarchical
    }
}
