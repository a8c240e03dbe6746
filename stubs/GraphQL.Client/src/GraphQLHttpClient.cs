// Stands in for GraphQL.Client and GraphQL.Client.Abstractions: posts the request as JSON to
// EndPoint and reads the JSON response, with only the members GARVIVEX.ImageProxy calls.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GraphQL.Client.Abstractions;

namespace GraphQL.Client.Abstractions
{
    public interface IGraphQLClient
    {
        Task<GraphQLResponse<T>> SendQueryAsync<T>(GraphQLRequest request, CancellationToken cancellationToken = default);
    }

    public interface IGraphQLJsonSerializer
    {
        string SerializeToString(GraphQLRequest request);
        GraphQLResponse<T> DeserializeResponse<T>(string json);
    }
}

namespace GraphQL.Client.Http
{
    public class GraphQLHttpClientOptions
    {
        public Uri EndPoint { get; set; }
    }

    public class GraphQLHttpClient : IGraphQLClient
    {
        private readonly GraphQLHttpClientOptions _options;
        private readonly IGraphQLJsonSerializer _serializer;

        public GraphQLHttpClient(GraphQLHttpClientOptions options, IGraphQLJsonSerializer serializer)
        {
            _options = options;
            _serializer = serializer;
        }

        public HttpClient HttpClient { get; } = new HttpClient();

        public async Task<GraphQLResponse<T>> SendQueryAsync<T>(GraphQLRequest request, CancellationToken cancellationToken = default)
        {
            using var content = new StringContent(_serializer.SerializeToString(request), Encoding.UTF8, "application/json");
            using var response = await HttpClient.PostAsync(_options.EndPoint, content, cancellationToken).ConfigureAwait(false);
            // A failing status throws HttpRequestException here; the library throws its own
            // GraphQLHttpRequestException, which carries the response.
            response.EnsureSuccessStatusCode();
            return _serializer.DeserializeResponse<T>(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
        }
    }
}
