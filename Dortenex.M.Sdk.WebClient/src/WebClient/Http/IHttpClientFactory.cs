/*
 * Builds an HttpClient for an endpoint, given a factory that creates delegating handlers for its
 * message pipeline.
 */
using Dortenex.M.Sdk.WebClient.Models;

using System;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;

namespace Dortenex.M.Sdk.WebClient.Http
{
    public interface IHttpClientFactory
    {
        HttpClient CreateHttpClient(Uri endpoint, IDelegatingHandlerFactory handlerFactory);
    }
}
