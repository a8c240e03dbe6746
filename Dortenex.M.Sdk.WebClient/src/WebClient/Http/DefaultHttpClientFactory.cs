/*
 * Builds an HttpClient around a handler taken from the given handler factory, sets the endpoint as
 * base address and asks for JSON through the Accept header.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Dortenex.M.Sdk.WebClient.Http
{
    internal class DefaultHttpClientFactory : IHttpClientFactory
    {
        /// <inheritdoc />
        public virtual HttpClient CreateHttpClient(Uri endpoint, IDelegatingHandlerFactory handlerFactory)
        {
            return new HttpClient(handlerFactory.CreateDelegatingHandler())
            {
                BaseAddress = endpoint,
                DefaultRequestHeaders =
                {
                    Accept = { new MediaTypeWithQualityHeaderValue("application/json") },
                },
            };
        }
    }
}
