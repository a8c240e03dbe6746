using Dortenex.M.Sdk.WebClient.Authentication;
using System;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient
{
    /// <summary>
    /// Represents a factory for <see cref="IWebMClient"/> and <see cref="IExtendedMClient"/> instances.
    /// </summary>
    public static class MClientFactory
    {
        /// <summary>
        /// Creates a new <see cref="IWebMClient"/> instance for the specified service endpoint.
        /// </summary>
        /// <param name="endpoint">The service endpoint.</param>
        /// <returns>The new <see cref="IWebMClient"/> instance.</returns>
        public static IWebMClient CreateMClient(Uri endpoint)
        {
            // These checks repeat the MClient constructor guards, so a null argument fails before
            // anything is built.
            SdkGuard.NotNull(nameof(endpoint), endpoint);

            return new MClient(endpoint);
        }

        /// <summary>
        /// Creates a new <see cref="IWebMClient"/> instance for the specified service endpoint and authentication details.
        /// </summary>
        /// <param name="endpoint">The service endpoint.</param>
        /// <param name="passwordGrant">The OAuth password grant authentication details.</param>
        /// <returns>The new <see cref="IWebMClient"/> instance.</returns>
        public static IWebMClient CreateMClient(Uri endpoint, OAuthPasswordGrant passwordGrant)
        {
            SdkGuard.NotNull(nameof(endpoint), endpoint);
            SdkGuard.NotNull(nameof(passwordGrant), passwordGrant);

            return new MClient(endpoint, passwordGrant);
        }

        /// <summary>
        /// Creates a new <see cref="IWebMClient"/> instance for the specified service endpoint and authentication details.
        /// </summary>
        /// <param name="endpoint">The service endpoint.</param>
        /// <param name="refreshTokenGrant">The OAuth refresh token grant authentication details.</param>
        /// <returns>The new <see cref="IWebMClient"/> instance.</returns>
        public static IWebMClient CreateMClient(Uri endpoint, OAuthRefreshTokenGrant refreshTokenGrant)
        {
            SdkGuard.NotNull(nameof(endpoint), endpoint);
            SdkGuard.NotNull(nameof(refreshTokenGrant), refreshTokenGrant);

            return new MClient(endpoint, refreshTokenGrant);
        }

        /// <summary>
        /// Internal overloads return the same MClient as the wider IExtendedMClient. The public
        /// ones expose only IWebMClient.
        /// </summary>
        internal static IExtendedMClient CreateExtendedClient(Uri endpoint, OAuthPasswordGrant passwordGrant)
        {
            SdkGuard.NotNull(nameof(endpoint), endpoint);
            SdkGuard.NotNull(nameof(passwordGrant), passwordGrant);

            return new MClient(endpoint, passwordGrant);
        }

        internal static IExtendedMClient CreateExtendedClient(Uri endpoint, OAuthRefreshTokenGrant refreshTokenGrant)
        {
            SdkGuard.NotNull(nameof(endpoint), endpoint);
            SdkGuard.NotNull(nameof(refreshTokenGrant), refreshTokenGrant);

            return new MClient(endpoint, refreshTokenGrant);
        }
    }
}
