/*
 * Runs a named server command: it resolves the namespace and command to a link, posts the
 * arguments as JSON, throws on an error status, and returns the parsed response body.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class CommandsClient : ICommandsClient
    {
        private readonly IExtendedMClient _client;

        public CommandsClient(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        public async Task<JToken> ExecuteCommandAsync(string @namespace, string command, JObject arguments = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(@namespace), @namespace);
            SdkGuard.NotNullOrWhiteSpace(nameof(command), command);

            var path = await _client.LinkHelper.CommandToLinkAsync(@namespace, command).ConfigureAwait(false);
            // Null arguments are sent as an empty JSON object, so the body is always "{}" rather
            // than "null".
            var json = new JsonContent(arguments ?? new JObject());
            var response = await _client.Raw.PostAsync(path.Uri, json).ConfigureAwait(false);
            await HttpResponseMessageExtensions.HandleErrors(response).ConfigureAwait(false);

            // Stays null when the response carries no content object.
            JToken result = null;
            if (response.Content != null)
            {
                result = await response.Content.ReadAsJsonAsync().ConfigureAwait(false);
            }

            return result;
        }
    }
}
