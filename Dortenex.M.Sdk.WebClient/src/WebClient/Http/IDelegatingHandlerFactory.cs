/*
 * Creates a DelegatingHandler for an HttpClient's message-handler pipeline.
 */
using System.Net.Http;

namespace Dortenex.M.Sdk.WebClient.Http
{
    public interface IDelegatingHandlerFactory
    {
        DelegatingHandler CreateDelegatingHandler();
    }
}
