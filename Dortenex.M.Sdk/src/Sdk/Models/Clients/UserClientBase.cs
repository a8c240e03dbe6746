using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.Extensions;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Sdk.Models.Clients
{
    /// <summary>
    /// Abstract base class for the <see cref="IUsersClient"/>. This class provides base functionalities for working with user entities. Implementations are required
    /// to implement the methods <see cref="ResetPasswordAsync(long)"/> and <see cref="SetPasswordAsync(long, string)"/>.
    /// </summary>
    public abstract class UserClientBase : IUsersClient
    {
        /// <summary>
        /// The <see cref="IMClient"/> for this <see cref="IUsersClient"/>.
        /// </summary>
        protected IMClient MClient { get; }

        /// <summary>
        /// Creates an instance of the <see cref="UserClientBase"/> based on the given <paramref name="client"/>.
        /// </summary>
        /// <param name="client">The <see cref="IMClient"/> to use to perform user entity data operations. Cannot be null.</param>
        public UserClientBase(IMClient client)
        {
            // No null check is made here, so a null client only fails later, on the first call
            // that reaches MClient.
            MClient = client;
        }


        /// <summary>
        /// Gets the identifier of the user that belongs to the given <paramref name="username"/>.
        /// </summary>
        /// <param name="username">The username to query on. Cannot be null, empty, or purely whitespace.</param>
        /// <returns>A <see cref="Task{TResult}"/> with its results being the identifier of the user that belongs to the given <paramref name="username"/>, or null if not found.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="username"/> is null or empty or all whitespace.</exception>
        public async Task<long?> GetUserIdAsync(string username)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(username), username);

            // Minimal loading is enough because only the id is read; a missing user yields null
            // rather than an exception.
            return (await GetUserAsync(username, EntityLoadConfiguration.Minimal).ConfigureAwait(false))?.Id;
        }

        /// <summary>
        /// Gets a dictionary that contains information about which user belongs to a <paramref name="username"/> within the batch per <paramref name="username"/>.
        /// </summary>
        /// <param name="usernames">An enumerable of usernames to query on. Cannot be null, empty, or contain null, empty, or purely whitespace items.</param>
        /// <returns>A <see cref="Task{TResult}"/> with its results being a <see cref="IDictionary{TKey,TValue}"/> that contains information about which user belongs to a <paramref name="username"/> within the batch per <paramref name="username"/>.</returns>
        /// <remarks>
        /// The dictionary uses an <see cref="StringComparer.OrdinalIgnoreCase"/> for the usernames. Keep in mind that if you passed in username values that only differ in casing, the dictionary could be smaller than the enumerable. This is a limitation of the usage of <see cref="StringComparer.OrdinalIgnoreCase"/>.
        /// </remarks>
        public async Task<IDictionary<string, long>> GetUserIdsAsync(IEnumerable<string> usernames)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(usernames), usernames);

            //Only load the username.
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "Username" }), RelationLoadOption.None);
            var entities          = await GetUsersAsync(usernames, loadConfiguration).ConfigureAwait(false);
            // Keys are case-insensitive, so usernames differing only by case collapse to one entry
            // and the last entity read wins.
            var result            = new Dictionary<string, long>(entities.Count, StringComparer.OrdinalIgnoreCase);

            foreach (var entity in entities)
            {
                // Only the Username property was requested, so this is the one value available
                // besides the id.
                var user = entity.GetPropertyValue<string>("Username");
                // The indexer overwrites instead of throwing, which keeps duplicate or
                // case-variant names from failing the batch. Usernames not found are simply absent
                // from the result.
                result[user] = entity.Id.Value;
            }

            return result;
        }

        /// <summary>
        /// Gets the username of the user via its <paramref name="id"/>.
        /// </summary>
        /// <param name="id">The identifier of the user. Must be valid.</param>
        /// <returns>A <see cref="Task{TResult}"/> with its results being the username of the user with the given <paramref name="id"/>, or null if the user is not found.</returns>
        /// <exception cref="ArgumentException">The <paramref name="id"/> is invalid.</exception>
        public async Task<string> GetUsernameAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "Username" }), RelationLoadOption.None);
            var entity = await GetUserAsync(id, loadConfiguration).ConfigureAwait(false);

            return entity?.GetPropertyValue<string>("Username");
        }

        /// <summary>
        /// Gets a dictionary that contains information about which username does a user has within the batch per <paramref name="id"/>.
        /// </summary>
        /// <param name="ids">An enumerable of identifiers that are to be queried.  Cannot be empty or null. Must contain valid identifiers.</param>
        /// <returns>A <see cref="Task{TResult}"/> with its results being a <see cref="IDictionary{TKey,TValue}"/> that contains information about which username does a user has within the batch per <paramref name="id"/>.</returns>
        /// <exception cref="ArgumentException">An id is invalid.</exception>
        public async Task<IDictionary<long, string>> GetUsernamesAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            //Only load the username.
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "Username" }), RelationLoadOption.None);
            var entities = await GetUsersAsync(ids, loadConfiguration).ConfigureAwait(false);
            // Ids with no matching entity are left out, so the dictionary can hold fewer entries
            // than ids were passed in.
            var result   = new Dictionary<long, string>(entities.Count);

            foreach (var entity in entities)
            {
                // Assignment rather than Add means a repeated id returns one entry instead of
                // throwing.
                result[entity.Id.Value] = entity.GetPropertyValue<string>("Username");
            }

            return result;
        }

        /// <summary>
        /// This loads any entity by id; nothing checks that it is a User, so passing another
        /// entity's id returns that entity.
        /// </summary>
        public async Task<IEntity> GetUserAsync(long id, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidId(nameof(id), id);

            return await MClient.Entities.GetAsync(id, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IList<IEntity>> GetUsersAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            return await MClient.Entities.GetManyAsync(ids, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IEntity> GetUserAsync(string username, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(username), username);

            // Take(1) keeps the query to one row, so SingleAsync sees at most one match even if
            // the definition allowed duplicate usernames.
            var query = Query.CreateQuery(entities => entities
                .Where(e => e.Property("Username") == username && e.DefinitionName == "User")
                .Take(1));

            return await MClient.Querying.SingleAsync(query, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IList<IEntity>> GetUsersAsync(IEnumerable<string> usernames, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(usernames), usernames);

            // All names go into one In filter, so the whole batch is a single query. The server
            // decides how names are compared, which can differ from the case-insensitive
            // dictionary built from the result.
            var query = Query.CreateQuery(entities => entities.Where(e => e.Property("Username").In(usernames) && e.DefinitionName == "User"));

            // Only Items is returned; any paging or total count in the query result is dropped.
            return (await MClient.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false)).Items;
        }

        public async Task<long?> GetUserGroupIdAsync(string groupName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(groupName), groupName);

            return (await GetUserGroupAsync(groupName, EntityLoadConfiguration.Minimal).ConfigureAwait(false))?.Id;
        }

        public async Task<IDictionary<string, long>> GetUserGroupIdsAsync(IEnumerable<string> groupNames)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(groupNames), groupNames);

            //Only load the group name.
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "GroupName" }), RelationLoadOption.None);
            var entities          = await GetUserGroupsAsync(groupNames, loadConfiguration).ConfigureAwait(false);
            // As with usernames, group names that differ only by case end up as one key.
            var result            = new Dictionary<string, long>(entities.Count, StringComparer.OrdinalIgnoreCase);

            foreach (var entity in entities)
            {
                // The null-conditional is not carried to the next line, so a null entity would
                // still throw when Id is read.
                var group = entity?.GetPropertyValue<string>("GroupName");
                // If GroupName came back null, using it as a dictionary key throws
                // ArgumentNullException.
                result[group] = entity.Id.Value;
            }

            return result;
        }

        public async Task<string> GetUserGroupNameAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "GroupName" }), RelationLoadOption.None);
            var entity = await GetUserGroupAsync(id, loadConfiguration).ConfigureAwait(false);

            return entity?.GetPropertyValue<string>("GroupName");
        }

        public async Task<IDictionary<long, string>> GetUserGroupNamesAsync(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            //Only load the group name.
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, new PropertyLoadOption(new[] { "GroupName" }), RelationLoadOption.None);
            var entities = await GetUserGroupsAsync(ids, loadConfiguration).ConfigureAwait(false);
            var result   = new Dictionary<long, string>(entities.Count);

            foreach (var entity in entities)
            {
                result[entity.Id.Value] = entity.GetPropertyValue<string>("GroupName");
            }

            return result;
        }

        /// <summary>
        /// As with users, the id is not checked against the UserGroup definition.
        /// </summary>
        public async Task<IEntity> GetUserGroupAsync(long id, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidId(nameof(id), id);

            return await MClient.Entities.GetAsync(id, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IList<IEntity>> GetUserGroupsAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            return await MClient.Entities.GetManyAsync(ids, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IEntity> GetUserGroupAsync(string groupName, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(groupName), groupName);

            // Take(1) together with the UserGroup definition filter limits the match to one group
            // entity.
            var query = Query.CreateQuery(entities => entities
                .Where(e => e.Property("GroupName") == groupName && e.DefinitionName == "UserGroup")
                .Take(1));

            return await MClient.Querying.SingleAsync(query, loadConfiguration).ConfigureAwait(false);
        }

        public async Task<IList<IEntity>> GetUserGroupsAsync(IEnumerable<string> groupNames, IEntityLoadConfiguration loadConfiguration = null)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(groupNames), groupNames);

            var query = Query.CreateQuery(entities => entities.Where(e => e.Property("GroupName").In(groupNames) && e.DefinitionName == "UserGroup"));

            return (await MClient.Querying.QueryAsync(query, loadConfiguration).ConfigureAwait(false)).Items;
        }

        public abstract Task SetPasswordAsync(long id, string password);

        public abstract Task ResetPasswordAsync(long id);
    }
}
