/*
 * Settings bound from configuration for WebMClientFactory, which requires all five to be non-blank
 * before it creates a client.
 */
using System.Diagnostics.CodeAnalysis;

namespace GARVIVEX.ProductSync.Common.Configuration
{
    [ExcludeFromCodeCoverage]
    public class ContentHubClientConfiguration
    {
        public string Endpoint { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
