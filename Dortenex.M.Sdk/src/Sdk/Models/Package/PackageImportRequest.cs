/*
 * Carries the package source of an import request; it starts null.
 */
using Dortenex.M.Sdk.Contracts.Package;

namespace Dortenex.M.Sdk.Models.Package
{
    public class PackageImportRequest : IPackageImportRequest
    {
        public IPackageSource Package { get; set; }
    }
}
