/*
 * Keeps the client and builds a single FinalLifeCycleManager from it in the constructor, so every
 * read of that property returns the same instance.
 */
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Content;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models.Content;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class AssetsClient : IAssetsClient
    {
        private readonly IExtendedMClient _client;

        public IFinalLifeCycleManager FinalLifeCycleManager { get; }

        public AssetsClient(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;

            FinalLifeCycleManager = new FinalLifeCycleManager(client);
        }
    }
}
