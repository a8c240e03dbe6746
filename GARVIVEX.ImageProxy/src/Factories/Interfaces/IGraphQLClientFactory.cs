/*
 * Lets callers obtain a GraphQL client without building one themselves.
 */
using GraphQL.Client.Abstractions;

namespace GARVIVEX.ImageProxy.Factories.Interfaces
{
    public interface IGraphQLClientFactory
    {
        IGraphQLClient GetClient();
    }
}
