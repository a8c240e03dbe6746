using System;
using System.Collections.Concurrent;
using System.Net.Http;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Process-wide cache holding one HttpClient per endpoint, so connections are reused instead of
    /// opening a new client per call.
    /// </summary>
    internal static class HttpClientPool
    {
        /// <summary>
        /// Keys are compared ignoring case, so endpoints that differ only in letter case share one
        /// client.
        /// </summary>
        private static readonly ConcurrentDictionary<string, HttpClient> Clients = new ConcurrentDictionary<string, HttpClient>(StringComparer.OrdinalIgnoreCase);

        private static IHttpClientFactory _httpClientFactory = new DefaultHttpClientFactory();

        private static IDelegatingHandlerFactory _handlerFactory = new DefaultDelegationHandlerFactory();

        /// <summary>
        /// Gets a http client for a specific endpoint (base address), <see cref="HttpClient"/> instances are shared.
        /// A new instance is created when it is not present in the <see cref="HttpClientPool.Clients"/> collection.
        /// </summary>
        /// <param name="serviceEndPoint">The base address, or endpoint</param>
        /// <returns>An instance of <see cref="HttpClient"/></returns>
        internal static HttpClient GetClient(Uri serviceEndPoint)
        {
            SdkGuard.NotNull(nameof(serviceEndPoint), serviceEndPoint);

            // Under a race GetOrAdd can run the factory more than once, but only one client is
            // stored and returned.
            return Clients.GetOrAdd(serviceEndPoint.ToString(), _ => _httpClientFactory.CreateHttpClient(serviceEndPoint, _handlerFactory));
        }

        /// <summary>
        /// A replaced factory only affects endpoints not yet cached, because existing clients are
        /// kept.
        /// </summary>
        internal static void SetHttpClientFactory(IHttpClientFactory factory)
        {
            SdkGuard.NotNull(nameof(factory), factory);

            _httpClientFactory = factory;
        }

        internal static void SetDelegatingHandlerFactory(IDelegatingHandlerFactory factory)
        {
            SdkGuard.NotNull(nameof(factory), factory);

            _handlerFactory = factory;
        }
    }
}
