/*
 * Returns the names of the permissions held on one entity. Without a user id it reads the entity's
 * permissions link. With a user id it reads the link that explains that user's permissions, whose
 * resource carries EntityPermission objects instead of plain strings. Both paths end in a new
 * HashSet, and a 404 is treated as having no permissions rather than as an error.
 */
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Resources.Base;
using EntityPermission = Dortenex.M.Sdk.Resources.Base.EntityPermission;
using PermissionsResource = Dortenex.M.Sdk.Resources.Base.PermissionsResource;
using UserEntityPermissionsResource = Dortenex.M.Sdk.Resources.Base.UserEntityPermissionsResource;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class PermissionsClient : IPermissionsClient
    {
        private readonly IExtendedMClient _client;

        public PermissionsClient(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        /// <inheritdoc />
        public async Task<ISet<string>> GetPermissionsAsync(long entityId, long? userId = null)
        {
            SdkGuard.ValidId(nameof(entityId), entityId);

            Link configurableLinkResource;
            if (userId == null)
            {
                configurableLinkResource = await _client.LinkHelper.PermissionsForEntityToLinkAsync(entityId).ConfigureAwait(continueOnCapturedContext: false);
            }
            else
            {
                // The nullable id is validated here, only on this branch, before .Value is read.
                SdkGuard.ValidId(nameof(userId), userId);
                configurableLinkResource = await _client.LinkHelper.ExplainUserPermissionsForEntityToLinkAsync(entityId, userId.Value).ConfigureAwait(continueOnCapturedContext: false);
            }

            HttpResponseMessage response = await _client.Raw.GetAsync(configurableLinkResource.Uri).ConfigureAwait(continueOnCapturedContext: false);
            // This check must come before HandleErrors, which would otherwise handle the 404 as a
            // failure.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return new HashSet<string>();
            }

            await response.HandleErrors().ConfigureAwait(continueOnCapturedContext: false);

            if (userId != null)
            {
                // Each EntityPermission contributes only its Permission string; any duplicates
                // collapse when the set is built.
                List<string> list = (await response.Content.ReadAsJsonAsync<UserEntityPermissionsResource>().ConfigureAwait(continueOnCapturedContext: false))?.Permissions.Select((EntityPermission p) => p.Permission).ToList();
                // A null resource or an empty list gives the same empty set as the 404 case.
                if (list != null && list.Any())
                {
                    return new HashSet<string>(list);
                }

                return new HashSet<string>();
            }

            // Without a user id the resource already holds plain strings; a null Permissions list
            // becomes an empty set.
            PermissionsResource permissionsResource = await response.Content.ReadAsJsonAsync<PermissionsResource>().ConfigureAwait(continueOnCapturedContext: false);
            return (permissionsResource.Permissions != null) ? new HashSet<string>(permissionsResource.Permissions) : new HashSet<string>();
        }
    }
}
