/*
 * Adds the password operations for users. ResetPasswordAsync posts an empty body to the user's
 * reset link, and SetPasswordAsync posts the new password as a JSON SetPasswordRequestResource to
 * the user's set-password link. Both validate the id, resolve the link through LinkHelper and pass
 * the response to HandleErrors.
 */
using System.Threading.Tasks;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Portal.Web.Api.Models;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class UsersClient : UserClientBase
    {
        private readonly IExtendedMClient _client;

        public UsersClient(IExtendedMClient client)
            : base(client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        public override async Task ResetPasswordAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            var link = await _client.LinkHelper.ResetPasswordToLinkAsync(id).ConfigureAwait(false);
            // The inner await yields the response, which is then checked for errors.
            await (await _client.Raw.PostAsync(link.Uri, null).ConfigureAwait(false)).HandleErrors().ConfigureAwait(false);
        }

        public override async Task SetPasswordAsync(long id, string password)
        {
            SdkGuard.ValidId(nameof(id), id);
            SdkGuard.NotNullOrWhiteSpace(nameof(password), password);

            var link = await _client.LinkHelper.SetUserPasswordToLinkAsync(id).ConfigureAwait(false);
            var content = new JsonContent(new SetPasswordRequestResource { Password = password });
            await (await _client.Raw.PostAsync(link.Uri, content).ConfigureAwait(false)).HandleErrors().ConfigureAwait(false);
        }
    }
}
