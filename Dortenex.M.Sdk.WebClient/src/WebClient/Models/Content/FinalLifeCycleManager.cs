/*
 * Drives the final life cycle of an entity on the server by posting to per-entity action
 * endpoints. Each public action follows the same order: it requires the server to be compatible
 * with file version 3.1, validates the id, resolves the entity's link, appends the lifecycle
 * action path, posts, and turns an error response into an exception. Reject is the only action
 * that sends a body, carrying the optional reason; the others post with no content.
 */
using Dortenex.M.Framework.Essentials.Versioning;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Resources.Content;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Content
{
    internal class FinalLifeCycleManager : FinalLifeCycleManagerBase
    {
        private readonly IExtendedMClient _client;
        private static readonly FileVersion FileVersion = new FileVersion(3, 1, 0, 0);

        public FinalLifeCycleManager(IExtendedMClient client) : base(client)
        {
            _client = client;
        }

        public override async Task SubmitAsync(long id)
        {
            // The version check comes before id validation, so on an incompatible server even an
            // invalid id fails with the compatibility error rather than the id error.
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            var actionUri = await GetLifeCycleActionUri(id, "submit").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public override async Task DirectPublishAsync(long id)
        {
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            var actionUri = await GetLifeCycleActionUri(id, "directpublish").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public override async Task ApproveAsync(long id)
        {
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            var actionUri = await GetLifeCycleActionUri(id, "approve").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public override async Task RejectAsync(long id, string reason = null)
        {
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            // The reason is optional and may be null; the body is built before the link lookup but
            // nothing is sent until the post.
            var body = new RejectEntityRequest { Reason = reason };
            var content = new JsonContent(body);

            var actionUri = await GetLifeCycleActionUri(id, "reject").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri, content).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public override async Task ArchiveAsync(long id)
        {
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            var actionUri = await GetLifeCycleActionUri(id, "archive").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public override async Task RestoreAsync(long id)
        {
            await _client.VersionChecker.CompatibilityCheckAsync(FileVersion).ConfigureAwait(false);

            SdkGuard.ValidId(nameof(id), id);

            var actionUri = await GetLifeCycleActionUri(id, "restore").ConfigureAwait(false);
            var response = await _client.Raw.PostAsync(actionUri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        /// <summary>
        /// Resolves the entity's link through the link helper and appends "/lifecycle/" plus the
        /// action; for a link ending in entities/5 and action "approve" the result ends in
        /// entities/5/lifecycle/approve. Each action call makes one link lookup.
        /// </summary>
        private async Task<Uri> GetLifeCycleActionUri(long id, string action)
        {
            var link = await _client.LinkHelper.EntityToLinkAsync(id).ConfigureAwait(false);
            return new Uri($"{link.Uri}/lifecycle/{action}");
        }
    }
}
