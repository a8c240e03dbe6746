/*
 * Describes an Azure package source as the fetch parameters type "Azure" and key; each call builds
 * a new dictionary, and a null key is stored as a null value.
 */
using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Package;

namespace Dortenex.M.Sdk.Models.Package
{
    public class AzurePackageSource : IPackageSource
    {
        public IDictionary<string, string> GetFetchParams()
        {
            var content = new Dictionary<string, string>
            {
                { "type", "Azure" },
                { "key", _key }
            };

            return content;
        }

        public AzurePackageSource(string key)
        {
            _key = key;
        }

        private readonly string _key;
    }
}
