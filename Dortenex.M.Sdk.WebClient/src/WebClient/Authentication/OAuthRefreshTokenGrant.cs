/*
 * Settable holder for the OAuth refresh-token grant values: client id and secret plus the refresh
 * token.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.WebClient.Authentication
{
    [ExcludeFromCodeCoverage]
    public class OAuthRefreshTokenGrant
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string RefreshToken { get; set; }
    }
}
