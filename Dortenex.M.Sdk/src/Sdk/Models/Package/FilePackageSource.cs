/*
 * Describes a file package source as the fetch parameters type "File" and path; each call builds a
 * new dictionary, and a null path is stored as a null value.
 */
using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Package;

namespace Dortenex.M.Sdk.Models.Package
{
    public class FilePackageSource : IPackageSource
    {
        public IDictionary<string, string> GetFetchParams()
        {
            var content = new Dictionary<string, string>
            {
                { "type", "File" },
                { "path", _path }
            };

            return content;
        }

        public FilePackageSource(string path)
        {
            _path = path;
        }

        private readonly string _path;
    }
}
