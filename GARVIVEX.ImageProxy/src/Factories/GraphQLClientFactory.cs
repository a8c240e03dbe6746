/*
 * Builds the GraphQL endpoint from configured options and hands out one shared GraphQLHttpClient
 * that sends the configured token in an X-GQL-Token header with each request.
 */
using System;
using System.Net.Http.Headers;
using GARVIVEX.ImageProxy.Configuration;
using GARVIVEX.ImageProxy.Factories.Interfaces;
using GraphQL.Client.Abstractions;
using GraphQL.Client.Http;
using GraphQL.Client.Serializer.Newtonsoft;
using Microsoft.Extensions.Options;

namespace GARVIVEX.ImageProxy.Factories
{
    public class GraphQLClientFactory : IGraphQLClientFactory
    {
        /// <summary>
        /// Static, so it is shared by every factory instance; the options of whichever instance
        /// first calls GetClient decide the client's endpoint and token.
        /// </summary>
        private static IGraphQLClient _client;
        private readonly GraphQLClientOptions _options;

        public GraphQLClientFactory(IOptions<GraphQLClientOptions> options)
        {
            _options = options.Value;
            _options.EndPoint = new Uri($"{_options.BaseUrl}{(_options.IsPreview ? "/api/graphql/preview/v1" : "/api/graphql/v1")}");
        }

        public IGraphQLClient GetClient()
        {
            // Only need one instance of GraphQLHttpClient
            if (_client is null)
            {
                var client = new GraphQLHttpClient(_options, new NewtonsoftJsonSerializer());
                // The header is added only once, when the client is created, so later changes to
                // the options do not reach it.
                client.HttpClient
                    .DefaultRequestHeaders
                    .Add("X-GQL-Token", _options.Token);
                _client = client;
            }
            
            return _client;
        }
    }
}
