/*
 * Converts between domain values (ids, identifiers, names) and API links, using URI templates
 * looked up by name in the route table that the client's Api returns. The "to link" methods bind
 * variables into a named template. The "from link" methods match a link against the same named
 * template and read one variable back out, and the id variants parse that variable into a strictly
 * positive long. The route table is requested through GetApiRoutesAsync on each resolution, so
 * each method is one await on that call plus a bind or a match. Several methods return null or an
 * empty list for null input, while blank strings and ids rejected by SdkGuard throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    internal class LinkHelper : ILinkHelper
    {
        /// <summary>
        /// Supplies the route table through _client.Api; this helper holds no other state.
        /// </summary>
        private readonly IExtendedMClient _client;

        internal LinkHelper(IExtendedMClient client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        #region From link to (value, values)

        public async Task<long?> IdFromEntityAsync(Link link)
        {
            if (link == null)
            {
                return null;
            }

            // Reads the "id" variable of the entity_by_id template from the link; for example, a
            // value of "42" becomes 42, while "abc" or "0" throws in StringToId.
            var idString = await GetVariableValueAsync(link, "entity_by_id", "id").ConfigureAwait(false);

            return StringToId(link.Uri, idString);
        }

        public async Task<IList<long>> IdsFromEntitiesAsync(IEnumerable<Link> links)
        {
            if (links == null)
            {
                return null;
            }

            // Count() walks the sequence once to size the list, and the loop then walks it a
            // second time.
            var linksList = new List<long>(links.Count());

            foreach (var link in links)
            {
                var id = await IdFromEntityAsync(link).ConfigureAwait(false);
                // Null entries give a null id and are skipped, so the result can be shorter than
                // the input; a malformed link still throws rather than being skipped.
                if (id != null)
                {
                    linksList.Add(id.Value);
                }
            }

            return linksList;
        }

        public async Task<long?> IdFromFetchJobsAsync(Link link)
        {
            if (link == null)
            {
                return null;
            }

            var idString = await GetVariableValueAsync(link, "fetchjobs_by_id", "id").ConfigureAwait(false);

            return StringToId(link.Uri, idString);
        }

        public async Task<Link> FetchJobsToLinkAsync()
        {
            // The fetchjobs template is bound with a null argument, so no variables are supplied.
            return (Link)(await _client.Api.GetApiRoutesAsync().ConfigureAwait(false))["fetchjobs"].Bind((object)null);
        }

        public async Task<long?> IdFromPolicyAsync(Link link)
        {
            if (link == null)
            {
                return null;
            }

            var idString = await GetVariableValueAsync(link, "policy_by_id", "id").ConfigureAwait(false);

            return StringToId(link.Uri, idString);
        }

        public Task<Link> PolicyToLinkAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            return BindAsync("policy_by_id", "id", id.ToString());
        }

        public Task<Link> EntityToLinkAsync(long id, CultureInfo culture = null)
        {
            SdkGuard.ValidId(nameof(id), id);

            // The culture variable is added only when a culture is given; otherwise the dictionary
            // holds just the id.
            var variables = new Dictionary<string, string> { { "id", id.ToString() } };

            if (culture != null)
            {
                // CultureInfo.Name gives the culture tag, for example "en-US" for that culture.
                variables.Add("culture", culture.Name);
            }

            return BindAsync("entity_by_id", variables);
        }

        public async Task<IList<Link>> EntitiesToLinksAsync(IEnumerable<long> ids)
        {
            if (ids == null)
            {
                // Unlike IdsFromEntitiesAsync, a null input yields an empty array here, not null.
                return Array.Empty<Link>();
            }

            SdkGuard.ValidIds(nameof(ids), ids);

            // Links are bound one at a time in input order, so result index i belongs to the i-th
            // id.
            var links = new List<Link>(ids.Count());

            foreach (var id in ids)
            {
                var link = await EntityToLinkAsync(id).ConfigureAwait(false);

                links.Add(link);
            }

            return links;
        }

        public Task<string> IdentifierFromEntityAsync(Link link)
        {
            // The identifier string is returned as read from the link, with no parsing or
            // validation.
            return link == null
                ? Task.FromResult((string)null)
                : GetVariableValueAsync(link, "entity_by_identifier", "identifier");
        }

        public Task<Link> EntityToLinkAsync(string identifier)
        {
            // A null identifier passes through as a null link, but an empty or whitespace
            // identifier throws, so only absent values are tolerated.
            if (identifier == null)
            {
                return Task.FromResult((Link)null);
            }

            if (string.IsNullOrWhiteSpace(identifier))
            {
                throw new ArgumentException("The identifier must not be empty.");
            }

            return BindAsync("entity_by_identifier", "identifier", identifier);
        }

        public Task<string> NameFromDataSourceAsync(Link link)
        {
            return link == null
                ? Task.FromResult((string)null)
                : GetVariableValueAsync(link, "datasource_by_name", "name");
        }

        public Task<Link> DataSourceToLinkAsync(string name)
        {
            if (name == null)
            {
                return Task.FromResult((Link)null);
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The datasource name must not be empty.");
            }

            return BindAsync("datasource_by_name", "name", name);
        }

        public Task<string> NameFromDefinitionAsync(Link link)
        {
            return link == null
                ? Task.FromResult((string)null)
                : GetVariableValueAsync(link, "entitydefinition_by_name", "name");
        }

        public async Task<IList<string>> NamesFromDefinitionsAsync(IEnumerable<Link> links)
        {
            if (links == null)
            {
                return Array.Empty<string>();
            }

            // Null names are kept, so the result has exactly one entry per input link, null where
            // the link was null.
            var linksList = new List<string>(links.Count());

            foreach (var link in links)
            {
                var name = await NameFromDefinitionAsync(link).ConfigureAwait(false);
                linksList.Add(name);
            }

            return linksList;
        }

        public Task<Link> DefinitionToLinkAsync(string name, bool? includeConditionalMembers = null)
        {
            if (name == null)
            {
                return Task.FromResult((Link)null);
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The definition name must not be empty.");
            }

            var variables = new Dictionary<string, string> { { "name", name } };

            if (includeConditionalMembers != null)
            {
                // bool.ToString yields "True" or "False", so the template receives that
                // capitalised form.
                variables.Add("includeConditionalMembers", includeConditionalMembers.Value.ToString());
            }

            return BindAsync("entitydefinition_by_name", variables);
        }

        public Task<Link> DefinitionToLinkV2Async(string name, bool? includeConditionalMembers = null)
        {
            // Unlike DefinitionToLinkAsync, a null name throws here instead of returning a null
            // link.
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var variables = new Dictionary<string, string> { { "name", name } };

            if (includeConditionalMembers != null)
            {
                variables.Add("includeConditionalMembers", includeConditionalMembers.Value.ToString());
            }

            return BindAsync("entitydefinition_by_name_v2", variables);
        }

        public Task<Link> DefinitionsToLinksAsync(IEnumerable<string> names, long? skip = null, long? take = null, bool? includeConditionalMembers = null)
        {
            // Every name must be non-blank; they are then joined with commas into one variable,
            // for example ["A","B"] becomes "A,B".
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(names), names);

            var variables = new Dictionary<string, string>();

            var namesCommaSeparated = string.Join(",", names);
            variables.Add("definitionsToLoadByName", namesCommaSeparated);

            // Paging and the conditional-members flag are added only when supplied.
            ApplyEntityDefinitionVariables(skip, take, includeConditionalMembers, variables);

            return BindAsync("entitydefinitions", variables);
        }

        public Task<Link> DefinitionToLinkAsync(long id, bool? includeConditionalMembers = null)
        {
            SdkGuard.ValidId(nameof(id), id);

            var variables = new Dictionary<string, string> { { "id", id.ToString() } };

            if (includeConditionalMembers != null)
            {
                variables.Add("includeConditionalMembers", includeConditionalMembers.Value.ToString());
            }

            return BindAsync("entitydefinition_by_id", variables);
        }

        public Task<Link> DefinitionsToLinksAsync(IEnumerable<long> ids, long? skip = null, long? take = null, bool? includeConditionalMembers = null)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            var variables = new Dictionary<string, string>();

            // Ids are joined with commas, for example [1, 2, 3] becomes "1,2,3".
            var idsAsString = string.Join(",", ids);
            variables.Add("definitionsToLoadById", idsAsString);

            ApplyEntityDefinitionVariables(skip, take, includeConditionalMembers, variables);

            return BindAsync("entitydefinitions", variables);
        }

        public Task<Link> DefinitionsToLinksAsync(long? skip = null, long? take = null, bool? includeConditionalMembers = null)
        {
            var variables = new Dictionary<string, string>();

            // With no filter variable, only the paging and flag variables that were supplied are
            // bound into the entitydefinitions template.
            ApplyEntityDefinitionVariables(skip, take, includeConditionalMembers, variables);

            return BindAsync("entitydefinitions", variables);
        }

        public async Task<Link> CommandToLinkAsync(string @namespace, string command)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(@namespace), @namespace);
            SdkGuard.NotNullOrWhiteSpace(nameof(command), command);

            var apiTemplates = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            // The namespace is bound to the template's "folder" variable and the command to
            // "command".
            var variables = new Dictionary<string, string>
            {
                {"folder", @namespace},
                {"command", command}
            };

            // The Bind result is cast to Link.
            return (Link)apiTemplates["commands"].Bind(variables);
        }

        public async Task<Link> DataSourcesLinkAsync()
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            return (Link)routes["datasources"].Bind((object)null);
        }

        public async Task<Link> EntitiesLinkAsync()
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            return (Link)routes["entities"].Bind((object)null);
        }

        public Task<Link> SendConfirmationMailToLinkAsync(long userId)
        {
            SdkGuard.ValidId(nameof(userId), userId);

            return BindAsync("send_confirmation_email", "userId", userId.ToString());
        }

        public Task<Link> SendNotificationToLinkAsync(string notificationType)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(notificationType), notificationType);

            return BindAsync("send_notification", "type", notificationType);
        }

        public Task<Link> DownloadOrderToLinkAsync(long downloadOrderId)
        {
            SdkGuard.ValidId(nameof(downloadOrderId), downloadOrderId);

            return BindAsync("download_orders_by_id", "id", downloadOrderId.ToString());
        }

        public async Task<Link> PackageLinkAsync()
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            // The package route is returned as stored in the route table, without binding any
            // variables, unlike most other link methods here.
            return routes["package"];
        }

        public async Task<long?> IdFromDownloadOrderAsync(Link link)
        {
            if (link == null)
            {
                return null;
            }

            var idString = await GetVariableValueAsync(link, "download_orders_by_id", "id").ConfigureAwait(false);

            return StringToId(link.Uri, idString);
        }

        public Task<Link> ExecuteScriptToLinkAsync(string identifier)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(identifier), identifier);

            return BindAsync("execute_script", "identifier", identifier);
        }

        public Task<Link> SetUserPasswordToLinkAsync(long userId)
        {
            SdkGuard.ValidId(nameof(userId), userId);

            return BindAsync("set_user_password", "userId", userId.ToString());
        }

        public Task<Link> ResetPasswordToLinkAsync(long userId)
        {
            SdkGuard.ValidId(nameof(userId), userId);

            return BindAsync("reset_password", "userId", userId.ToString());
        }

        public async Task<Link> CreateUploadToLinkAsync()
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            // Returned unbound, as PackageLinkAsync does.
            return routes["upload"];
        }

        public async Task<Link> FinalizeUploadToLinkAsync()
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            // Also returned unbound from the route table.
            return routes["upload_finalize"];
        }

        public Task<Link> PermissionsForEntityToLinkAsync(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            return BindAsync("permissions_for_entity", "id", id.ToString());
        }

        public Task<Link> ExplainUserPermissionsForEntityToLinkAsync(long id, long userId)
        {
            SdkGuard.ValidId(nameof(id), id);
            SdkGuard.ValidId(nameof(userId), userId);

            // Both ids are validated first and then bound together into the explain_permissions
            // template.
            var variables = new Dictionary<string, string> { { "id", id.ToString() }, { "userId", userId.ToString() } };

            return BindAsync("explain_permissions", variables);
        }

        #endregion

        #region privates

        /// <summary>
        /// The link is matched against the template with the given name, and one named variable is
        /// read from it; the template name must be the one used when the link was bound.
        /// </summary>
        private async Task<string> GetVariableValueAsync(Link link, string templateName, string variable)
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);
            var template = routes[templateName];

            return link.GetVariableValue(template, variable);
        }

        /// <summary>
        /// Single-variable overload that wraps the key and argument in a one-entry dictionary.
        /// </summary>
        private async Task<Link> BindAsync(string templateName, string key, string argument)
        {
            var variables = new Dictionary<string, string> { { key, argument } };
            return await BindAsync(templateName, variables).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches the route table, indexes it by template name, binds the variables and casts the
        /// result to Link.
        /// </summary>
        private async Task<Link> BindAsync(string templateName, IDictionary<string, string> variables)
        {
            var routes = await _client.Api.GetApiRoutesAsync().ConfigureAwait(false);

            return (Link)routes[templateName].Bind(variables);
        }

        /// <summary>
        /// The link parameter is the link's URI text and is used only in error messages; for
        /// example "17" returns 17, null or "x" fails TryParse, and "0" or "-3" fails the
        /// positivity check, and each failure throws ArgumentException.
        /// </summary>
        private long StringToId(string link, string idString)
        {
            if (!long.TryParse(idString, out var id))
            {
                throw new ArgumentException($"Could not parse id on link '{link}'. Make sure the link is valid.");
            }

            if (id <= 0)
            {
                throw new ArgumentException($"The id on link '{link}'  was invalid. The id must be strictly positive.");
            }

            return id;
        }

        /// <summary>
        /// Applies the page and include conditional members variables to the link. 
        /// </summary>
        private static void ApplyEntityDefinitionVariables(long? skip, long? take, bool? includeConditionalMembers, Dictionary<string, string> variables)
        {
            // Each variable is added only when it has a value; for example, skip 20 with a null
            // take adds only skip="20". The callers' dictionaries hold either a definitionsToLoad
            // key or nothing, so Add meets no duplicate key.
            if (skip != null)
            {
                variables.Add("skip", skip.ToString());
            }

            if (take != null)
            {
                variables.Add("take", take.ToString());
            }

            if (includeConditionalMembers != null)
            {
                variables.Add("includeConditionalMembers", includeConditionalMembers.Value.ToString());
            }
        }

        #endregion
    }
}
