/*
 * Runs a server-side action script by identifier: it resolves the script's execute link, posts the
 * optional JSON arguments, checks the response and returns the script's Output token. HandleErrors
 * turns a 500 response into a ScriptException carrying the script's own error text when there is
 * any, and passes every other response to the shared HandleErrors extension.
 */
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Base.Web.Api.Models.Scripting.ActionScript;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class ScriptsClient : IScriptsClient
    {
        private readonly IExtendedMClient _client;

        public ScriptsClient(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
        }

        public async Task<JToken> ExecuteActionScriptAsync(string identifier, JToken arguments = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(identifier), identifier);

            Link link = await _client.LinkHelper.ExecuteScriptToLinkAsync(identifier).ConfigureAwait(false);

            // Null arguments send a POST with no body rather than a JSON null.
            JsonContent content = arguments != null ? new JsonContent(arguments) : null;
            HttpResponseMessage response = await _client.Raw.PostAsync(link.Uri, content).ConfigureAwait(false);

            await HandleErrors(response).ConfigureAwait(false);

            var result = await response.Content.ReadAsJsonAsync().ConfigureAwait(false);
            return result.ToObject<ActionScriptResource>().Output;
        }

        private async Task HandleErrors(HttpResponseMessage response)
        {
            // Only a 500 with a body gets script-specific handling; the catch covers just mapping
            // the JSON to ActionScriptResource, leaving the generic message in place.
            if (response.StatusCode == HttpStatusCode.InternalServerError && response.Content != null)
            {
                var content = await response.Content.ReadAsJsonAsync().ConfigureAwait(false);

                ActionScriptResource scriptResult;
                try
                {
                    scriptResult = content.ToObject<ActionScriptResource>();
                }
                catch (Exception)
                {
                    scriptResult = null;
                }

                var error = "Internal exception occurred on the server.";

                if (scriptResult != null && !string.IsNullOrEmpty(scriptResult.Error))
                {
                    error = scriptResult.Error;
                }

                throw new ScriptException(error);
            }

            // Any other status, including success, goes through the shared error check.
            await response.HandleErrors().ConfigureAwait(false);
        }
    }
}
