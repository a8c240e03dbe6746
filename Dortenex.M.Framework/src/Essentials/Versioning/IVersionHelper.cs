using System.Collections.Generic;

namespace Dortenex.M.Framework.Essentials.Versioning
{
    /// <summary>
    /// Contains functionality to retrieve version info of the current product.
    /// </summary>
    public interface IVersionHelper
    {
        /// <summary>
        /// Gets version info for M.
        /// </summary>
        /// <returns></returns>
        FileVersion GetMFileVersion();

        /// <summary>
        /// Gets the full M 'Version' for display purposes.
        /// </summary>
        /// <returns>The M version</returns>
        /// <remarks>
        /// The ProductVersion might contain a commit hash, depending on how the version AssemblyAttribute was configured in the assembly where M lives.
        /// </remarks>
        string GetMProductVersion();

        /// <summary>
        /// Gets the version of critical assemblies.
        /// </summary>
        /// <returns>List containing the version of all investigated assemblies</returns>
        IList<AssemblyInfo> GetAssemblyVersions();
    }
}
