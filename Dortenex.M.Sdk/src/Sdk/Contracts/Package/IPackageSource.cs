using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Package
{
    /// <summary>
    /// Represents the package source.
    /// </summary>
    public interface IPackageSource
    {
        /// <summary>
        /// Creates the parameters needed for a fetch job.
        /// </summary>
        IDictionary<string, string> GetFetchParams();
    }
}
