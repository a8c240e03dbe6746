/*
 * Adds a token, base URL and preview flag to the GraphQL HTTP client options, which
 * GraphQLClientFactory uses to build the endpoint and request header.
 */
using GraphQL.Client.Http;
using Microsoft.Extensions.Configuration;

namespace GARVIVEX.ImageProxy.Configuration
{
    public class GraphQLClientOptions : GraphQLHttpClientOptions
    {
        public const string GraphQLClient = nameof(GraphQLClient);

        public string Token { get; set; }
        public string BaseUrl { get; set; }
        public bool IsPreview { get; set; }
    }
}
