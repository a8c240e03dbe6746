using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Sdk.Contracts.Content;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// Base class you can inherit to implement your own life cycle manager.
    /// </summary>
    /// <remarks>
    /// This class provides some utility methods when working with final life cycle entities.
    /// Keep in mind that this is meant to be used when managing final life cycle statuses.
    /// </remarks>
    public abstract class FinalLifeCycleManagerBase : IFinalLifeCycleManager
    {
        /// <summary>
        /// The <see cref="IMClient"/> used to query the statuses.
        /// </summary>
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new instance of the <see cref="FinalLifeCycleManagerBase"/> class.
        /// </summary>
        /// <param name="client">The client that connects to M.</param>
        public FinalLifeCycleManagerBase(IMClient client)
        {
            // Checked here, so every query method can use _client without its own null check.
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        /// <inheritdoc />
        public abstract Task ApproveAsync(long id);

        /// <inheritdoc />
        public abstract Task ArchiveAsync(long id);

        /// <inheritdoc />
        public abstract Task DirectPublishAsync(long id);

        /// <inheritdoc />
        public abstract Task RejectAsync(long id, string reason = null);

        /// <inheritdoc />
        public abstract Task RestoreAsync(long id);

        /// <inheritdoc />
        public abstract Task SubmitAsync(long id);

        /// <inheritdoc />
        public Task<long?> GetFinalLifeCycleStatusIdAsync(FinalLifeCycleStatus status)
        {
            // The enum is turned into the stored status string, and the string overload then does
            // the validation and lookup.
            string newStatus = FinalLifeCycleStatusMapper.Map(status);
            return GetFinalLifeCycleStatusIdAsync(newStatus);
        }

        /// <inheritdoc />
        public async Task<long?> GetFinalLifeCycleStatusIdAsync(string status)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(status), status);

            // Only entities of the final life-cycle status definition are considered, matched on
            // their exact StatusValue.
            var query = Query.CreateQuery(entities =>
                entities.Where(e =>
                    e.DefinitionName == "M.Final.LifeCycle.Status" &&
                    e.Property("StatusValue") == status));

            // Only the id is requested, not the entity. The result is null when nothing matches.
            return await _client.Querying.SingleIdAsync(query).ConfigureAwait(false);
        }
    }
}
