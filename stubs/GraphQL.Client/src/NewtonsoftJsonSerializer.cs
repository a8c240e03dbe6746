// Stands in for GraphQL.Client.Serializer.Newtonsoft: the request and response JSON through Json.NET.
using GraphQL.Client.Abstractions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GraphQL.Client.Serializer.Newtonsoft
{
    public class NewtonsoftJsonSerializer : IGraphQLJsonSerializer
    {
        private static readonly JsonSerializerSettings Settings = new()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        public string SerializeToString(GraphQLRequest request) => JsonConvert.SerializeObject(request, Settings);

        public GraphQLResponse<T> DeserializeResponse<T>(string json) => JsonConvert.DeserializeObject<GraphQLResponse<T>>(json, Settings);
    }
}
