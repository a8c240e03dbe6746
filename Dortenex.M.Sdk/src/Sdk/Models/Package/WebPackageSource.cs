/*
 * Describes a web package source as the fetch parameters type "Web" and href; each call builds a
 * new dictionary, and a null href is stored as a null value.
 */
using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Package;

namespace Dortenex.M.Sdk.Models.Package
{
    public class WebPackageSource : IPackageSource
    {
        public IDictionary<string, string> GetFetchParams()
        {
            var content = new Dictionary<string, string>
            {
                {"type", "Web"},
                {"href", _href}
            };

            return content;
        }

        public WebPackageSource(string href)
        {
            _href = href;
        }

        private readonly string _href;
    }
}
