/*
 * Supplies the default delegating handler, returning a new LoggingMessageHandler on every call.
 */
using System.Net.Http;

namespace Dortenex.M.Sdk.WebClient.Http
{
    internal class DefaultDelegationHandlerFactory : IDelegatingHandlerFactory
    {
        /// <inheritdoc />
        public virtual DelegatingHandler CreateDelegatingHandler()
        {
            return new LoggingMessageHandler();
        }
    }
}
