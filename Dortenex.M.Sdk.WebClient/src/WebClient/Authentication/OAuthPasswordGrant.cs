/*
 * Settable holder for the four OAuth password-grant values: client id and secret plus a user name
 * and password.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.WebClient.Authentication
{
    [ExcludeFromCodeCoverage]
    public class OAuthPasswordGrant
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
