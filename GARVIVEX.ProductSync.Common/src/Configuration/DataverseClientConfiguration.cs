/*
 * Settings bound from configuration for DataverseClientFactory; all three must be non-blank or
 * GetClient throws.
 */
using System.Diagnostics.CodeAnalysis;

namespace GARVIVEX.ProductSync.Common.Configuration
{
    [ExcludeFromCodeCoverage]
    public class DataverseClientConfiguration
    {
        public string Endpoint { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
