using System;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Exception thrown from the http client when we get an unauthorized response. 
    /// Specifies the refresh token to retrieve a new access token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TokenExpiredException : Exception
    {
        /// <summary>
        /// The refresh token used to achieve a new access token.
        /// </summary>
        internal string RefreshToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenExpiredException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message of the exception.
        /// </param>
        /// <param name="refreshToken">
        /// The refresh token.
        /// </param>
        public TokenExpiredException(string message, string refreshToken) : base(message)
        {
            // The refresh token is validated before it is stored, because handlers of this
            // exception rely on RefreshToken to request a new access token.
            SdkGuard.NotNullOrWhiteSpace(nameof(refreshToken), refreshToken);
            RefreshToken = refreshToken;
        }

        /// <summary>
        /// Kept private so callers outside this class can only use the public constructor, which
        /// always requires a refresh token.
        /// </summary>
        private TokenExpiredException()
        {
        }

        private TokenExpiredException(string message) : base(message)
        {
        }

        private TokenExpiredException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
