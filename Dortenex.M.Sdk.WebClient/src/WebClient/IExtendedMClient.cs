/*
 * Internal widening of IWebMClient that exposes the transport, relation factory, version helpers
 * and mappers to the SDK's own clients.
 */
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts;
using Dortenex.M.Sdk.WebClient.Factories;
using Dortenex.M.Sdk.WebClient.Mappers;
using Dortenex.M.Sdk.WebClient.Versioning;

namespace Dortenex.M.Sdk.WebClient
{
    internal interface IExtendedMClient : IWebMClient
    {
        IInternalClient InternalClient { get; }
        IRelationFactory RelationFactory { get; }
        IVersionHelper VersionHelper { get; }
        IVersionChecker VersionChecker { get; }
        IMappers Mappers { get; }
    }
}
