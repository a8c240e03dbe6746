using System;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Contains refresh token data.
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class RefreshTokenReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Refresh token value.
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Constructs new a instance of <see cref="RefreshTokenReceivedEventArgs"/>.
        /// </summary>
        /// <param name="refreshToken">Refresh token value.</param>
        public RefreshTokenReceivedEventArgs(string refreshToken)
        {
            // Any value is kept, including null; nothing is checked.
            RefreshToken = refreshToken;
        }
    }
}
