// Stands in for the request/response types of the GraphQL.Client packages (namespace GraphQL),
// with only the members GARVIVEX.ImageProxy calls.
namespace GraphQL
{
    public class GraphQLRequest
    {
        public GraphQLRequest(string query, object variables = null)
        {
            Query = query;
            Variables = variables;
        }

        public string Query { get; set; }
        public object Variables { get; set; }
    }

    public class GraphQLResponse<T>
    {
        public T Data { get; set; }
        public GraphQLError[] Errors { get; set; }
    }

    public class GraphQLError
    {
        public string Message { get; set; }
    }
}
