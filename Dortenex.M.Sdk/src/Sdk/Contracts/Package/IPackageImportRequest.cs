namespace Dortenex.M.Sdk.Contracts.Package
{
    /// <summary>
    /// Represents a package import request.
    /// </summary>
    public interface IPackageImportRequest
    {
        /// <summary>
        /// Gets or sets the package source
        /// </summary>
        IPackageSource Package { get; set; }
       
    }
}
