using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.Models.Notifications;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// Base implementation of <see cref="INotificationsClient"/> which defines the
    /// core functionality of the client
    /// </summary>
    public abstract class NotificationClientBase : INotificationsClient
    {
        // Private fields
        private readonly IMClient _client;

        /// <summary>
        /// Creates a new instance of the <see cref="NotificationClientBase"/>
        /// </summary>
        /// <param name="client">The <see cref="IMClient"/> that will be used to execute <see cref="Query"/> searches</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="client"/> is NULL</exception>
        public NotificationClientBase(IMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        /// <inheritdoc />
        public async Task<IMailTemplate> GetMailTemplateAsync(string name, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            // Matches on the template name property alone within the mail template definition, so
            // a name shared by two templates makes SingleAsync throw instead of picking one.
            var query = Query.CreateQuery(entities =>
            entities.Where(e => e.DefinitionName == "M.Mailing.Template" && e.Property("M.Mailing.TemplateName") == name));

            // SingleAsync returns null when no template matches; the cast helper then receives
            // null.
            var result = await _client.Querying
                .SingleAsync(query, loadConfiguration)
                .ConfigureAwait(false);

            return TypedEntityHelper.CastEntity<IMailTemplate>(result);
        }

        /// <inheritdoc />
        public async Task<IList<IMailTemplate>> GetMailTemplatesAsync(IEnumerable<string> names, IEntityLoadConfiguration loadConfiguration = null)
        {
            // Each name is checked, so one blank entry rejects the whole call rather than being
            // skipped.
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            // The result is not ordered by the input names, and names with no template simply
            // produce no entry.
            var query = Query.CreateQuery(entities =>
                entities.Where(e => e.DefinitionName == "M.Mailing.Template" && e.Property("M.Mailing.TemplateName").In(names)));

            var result = await _client.Querying
                .QueryAsync(query, loadConfiguration)
                .ConfigureAwait(false);

            // Only the items of this single query result are cast; no further pages are fetched
            // here.
            return TypedEntityHelper.CastEntities<IMailTemplate>(result.Items);
        }

        /// <inheritdoc />
        public abstract Task SendEmailNotificationAsync(MailRequestById mailRequest);

        /// <inheritdoc />
        public abstract Task SendEmailNotificationAsync(MailRequestByUsername mailRequest);

        /// <inheritdoc />
        public abstract Task SendEmailNotificationAsync(MailRequestBroadcast mailRequest);

        /// <inheritdoc />
        public abstract Task SendRealTimeNotificationAsync(RealtimeRequestById realtimeRequest);

        /// <inheritdoc />
        public abstract Task SendRealTimeNotificationAsync(RealtimeRequestByUsername realtimeRequest);

        /// <inheritdoc />
        public abstract Task SendRealTimeNotificationAsync(RealtimeRequestBroadcast realtimeRequest);

        /// <inheritdoc />
        public Task SendConfirmationEmailAsync(params long[] userIds)
            => SendConfirmationEmailAsync((IEnumerable<long>)userIds);

        /// <inheritdoc />
        public Task SendConfirmationEmailAsync(long userId)
            => SendConfirmationEmailAsync(new long[] { userId });

        /// <inheritdoc />
        public Task SendConfirmationEmailAsync(params string[] usernames)
            => SendConfirmationEmailAsync((IEnumerable<string>)usernames);

        /// <inheritdoc />
        public Task SendConfirmationEmailAsync(string username)
            => SendConfirmationEmailAsync(new[] { username });

        /// <inheritdoc />
        public abstract Task SendConfirmationEmailAsync(IEnumerable<string> usernames);

        /// <inheritdoc />
        public abstract Task SendConfirmationEmailAsync(IEnumerable<long> userIds);

        /// <summary>
        /// Get all the user ids for a collection of usernames
        /// </summary>
        /// <param name="usernames">The collection of usernames</param>
        /// <returns>
        /// A <see cref="Task" /> which represents the asynchronous operation and
        /// contains the user ids for the given usernames
        /// </returns>
        protected async Task<IList<long>> GetUserIdsAsync(IEnumerable<string> usernames)
        {
            // Null input yields null rather than an empty list, so callers must tell the two cases
            // apart.
            if (usernames == null) return null;
            // Skips the server round trip when there are no usernames; Count() enumerates the
            // sequence once here and again when the query runs.
            if (usernames.Count() == 0) return new long[] { };

            // Usernames that match no user are dropped silently, so the returned list can be
            // shorter than the input and its order is not tied to it.
            var query = Query.CreateQuery(entities => entities.Where(e => e.DefinitionName == "User" && e.Property("Username").In(usernames)));

            // Takes the ids from one QueryIdsAsync call, with no paging beyond what that call
            // returns.
            return (await _client.Querying.QueryIdsAsync(query).ConfigureAwait(false)).Items;
        }
    }
}
