using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// Represents a client that exposes user and user group CRUD operations.
    /// </summary>
    public interface IUsersClient
    {
        /// <summary>
        /// Retrieves the id of the user by his username.
        /// </summary>
        /// <param name="username">The user's username</param>
        /// <returns>A value, or null if the user isn't found.</returns>
        Task<long?> GetUserIdAsync(string username);

        /// <summary>
        /// Fetches the ids of a collection of users by their usernames. If users are not found (eg he does not
        /// exist) then the user will be absent of the result set.
        /// </summary>
        /// <returns>A dictionary of usernames and ids.</returns>
        Task<IDictionary<string, long>> GetUserIdsAsync(IEnumerable<string> usernames);

        /// <summary>
        /// Retrieves the username of the user by his id.
        /// </summary>
        /// <param name="id">The user's username</param>
        /// <returns>A username, or null if the user was not found.</returns>
        Task<string> GetUsernameAsync(long id);

        /// <summary>
        /// Fetches the usernames of a collection of users by their ids. If one of the ids isn't found
        /// (ie it does not point to an existing user), then this id will be absent from the returned
        /// dictionary.
        /// </summary>
        /// <param name="ids">The user ids</param>
        /// <returns>An dictionary of user ids and user names</returns>
        Task<IDictionary<long, string>> GetUsernamesAsync(IEnumerable<long> ids);

        /// <summary>
        /// Fetches a specific user by his id.
        /// </summary>
        /// <param name="id">The user's id.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A <see cref="IEntity"/>, or null if the user was not found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IEntity> GetUserAsync(long id, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a paged collection of given users. If one of the id's isn't found (ie it does not point to an existing
        /// user), then this id will be absent from the returned collection.
        /// </summary>
        /// <param name="ids">The user ids.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A paged result set of <see cref="IEntity"/>, or an empty collection if nothing was found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IList<IEntity>> GetUsersAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a specific user by his username.
        /// </summary>
        /// <param name="username">The user's username.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A <see cref="IEntity"/>, or null if the user was not found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IEntity> GetUserAsync(string username, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a paged collection of given users. If one of the store identifiers isn't found (ie it does not point to an existing
        /// user), then this identifier will be absent from the returned collection.
        /// </summary>
        /// <param name="usernames">The collection of user identifiers.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A paged result set of <see cref="IEntity"/>, or an empty collection if nothing was found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IList<IEntity>> GetUsersAsync(IEnumerable<string> usernames, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Retrieves the id of the user group by name.
        /// </summary>
        /// <param name="groupName">The user group name.</param>
        /// <returns>A value, or null if the user group wasn't found.</returns>
        Task<long?> GetUserGroupIdAsync(string groupName);

        /// <summary>
        /// Fetches the ids of a collection of user groups by their names. If one of the names
        /// is not found (eg it does not refer to an existing identifier), then this username will
        /// be absent from the result set.
        /// </summary>
        /// <returns>A dictionary of user group names and ids.</returns>
        Task<IDictionary<string, long>> GetUserGroupIdsAsync(IEnumerable<string> groupNames);
        /// <summary>
        /// Reverse of GetUserGroupIdAsync: takes a user group id and gives back the group's name.
        /// It returns a Task, so the lookup is asynchronous.
        /// </summary>
        Task<string> GetUserGroupNameAsync(long id);
        /// <summary>
        /// Batch form of GetUserGroupNameAsync, keyed by user group id. It is the reverse of
        /// GetUserGroupIdsAsync, whose result maps names to ids. The keys are longs, so callers
        /// index the result by the ids they passed in.
        /// </summary>
        Task<IDictionary<long, string>> GetUserGroupNamesAsync(IEnumerable<long> ids);

        /// <summary>
        /// Fetches a specific user group by id.
        /// </summary>
        /// <param name="id">The user group identifier.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A <see cref="IEntity"/>, or null if the user group was not found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IEntity> GetUserGroupAsync(long id, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a paged collection of given user groups. If one of the id's isn't found (ie it does not point to an existing
        /// user group), then this id will be absent from the returned collection.
        /// </summary>
        /// <param name="ids">The collection of user group identifiers.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A paged result set of <see cref="IEntity"/>, or an empty collection if nothing was found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IList<IEntity>> GetUserGroupsAsync(IEnumerable<long> ids, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a specific user group by name.
        /// </summary>
        /// <param name="groupName">The user group name.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A <see cref="IEntity" />, or null if the user group was not found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IEntity> GetUserGroupAsync(string groupName, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Fetches a paged collection of given user groups. If one of the group names isn't found (ie it does not point to an existing
        /// user group), then this name will be absent from the returned collection.
        /// </summary>
        /// <param name="groupNames">The collection of user group names.</param>
        /// <param name="loadConfiguration">Determines which member should be loaded in the result entity and how they're loaded. If it's not provided the Framework's configured default load configuration will be used.</param>
        /// <returns>A paged result set of <see cref="IEntity"/>, or an empty collection if nothing was found.</returns>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task<IList<IEntity>> GetUserGroupsAsync(IEnumerable<string> groupNames, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Sets the password of the specified user.
        /// </summary>
        /// <param name="id">The id of the user</param>
        /// <param name="password">The new password</param>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task SetPasswordAsync(long id, string password);

        /// <summary>
        /// Resets the password of the specified user. The user's password will be wiped and replaced with a generated one.
        /// </summary>
        /// <param name="id">The id of the user</param>
        /// <exception cref="MRequestException">Threw when the request has failed</exception>
        /// <exception cref="MSdkException">Thrown when an unrecoverable internal error occurs (eg serialization errors).</exception>
        Task ResetPasswordAsync(long id);
    }
}
