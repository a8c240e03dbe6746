using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with permissions for an entity.
    /// </summary>
    public interface IPermissionsClient
    {
        /// <summary>
        /// Gets the permissions a user has for a specific entity.
        /// </summary>
        /// <param name="entityId">The unique numerical identifier of the entity to retrieve the permissions for.</param>
        /// <param name="userId">The unique numerical identifier of the user to get the permissions from. If no identifier is specified, the id of client's user is used.</param>
        /// <returns>The permissions a user has for a specific entity.</returns>
        Task<ISet<string>> GetPermissionsAsync(long entityId, long? userId = null);
    }
}
