/*
 * Declares two-way conversions between API Link objects and the values they address: data source
 * and definition names, entity ids and identifiers, and ids of fetch jobs, policies and download
 * orders. Methods ending in ToLinkAsync or LinkAsync build a link, while the From methods read the
 * value back out of one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    public interface ILinkHelper
    {
        Task<string> NameFromDataSourceAsync(Link link);

        Task<Link> DataSourceToLinkAsync(string name);

        Task<Link> DataSourcesLinkAsync();

        Task<string> NameFromDefinitionAsync(Link link);

        Task<IList<string>> NamesFromDefinitionsAsync(IEnumerable<Link> links);

        Task<Link> DefinitionToLinkAsync(string name, bool? includeConditionalMembers = null);

        Task<Link> DefinitionToLinkV2Async(string name, bool? includeConditionalMembers = null);

        /// <summary>
        /// Several names, several ids or no filter at all map to a single link rather than a list,
        /// and skip and take are optional paging bounds that stay null when omitted.
        /// </summary>
        Task<Link> DefinitionsToLinksAsync(IEnumerable<string> names, long? skip = null, long? take = null, bool? includeConditionalMembers = null);

        Task<Link> DefinitionToLinkAsync(long id, bool? includeConditionalMembers = null);

        Task<Link> DefinitionsToLinksAsync(IEnumerable<long> ids, long? skip = null, long? take = null, bool? includeConditionalMembers = null);

        Task<Link> DefinitionsToLinksAsync(long? skip = null, long? take = null, bool? includeConditionalMembers = null);

        /// <summary>
        /// The id comes back nullable, so callers must handle a link that yields no id; the fetch
        /// job, policy and download order readers work the same way.
        /// </summary>
        Task<long?> IdFromEntityAsync(Link link);

        Task<IList<long>> IdsFromEntitiesAsync(IEnumerable<Link> links);

        Task<Link> EntityToLinkAsync(long id, CultureInfo culture = null);

        /// <summary>
        /// Unlike the definition overloads, entity ids map to one link per id, returned as a list.
        /// </summary>
        Task<IList<Link>> EntitiesToLinksAsync(IEnumerable<long> ids);

        Task<string> IdentifierFromEntityAsync(Link link);

        Task<Link> EntityToLinkAsync(string identifier);

        Task<Link> EntitiesLinkAsync();

        Task<Link> PermissionsForEntityToLinkAsync(long id);

        Task<long?> IdFromFetchJobsAsync(Link link);

        Task<Link> FetchJobsToLinkAsync();

        Task<long?> IdFromPolicyAsync(Link link);

        Task<Link> PolicyToLinkAsync(long id);

        /// <summary>
        /// The @ prefix lets the C# keyword namespace serve as a parameter name.
        /// </summary>
        Task<Link> CommandToLinkAsync(string @namespace, string command);

        Task<Link> SendConfirmationMailToLinkAsync(long userId);

        Task<Link> SendNotificationToLinkAsync(string notificationType);

        Task<Link> DownloadOrderToLinkAsync(long downloadOrderId);

        Task<long?> IdFromDownloadOrderAsync(Link link);

        Task<Link> PackageLinkAsync();

        Task<Link> ExecuteScriptToLinkAsync(string identifier);

        Task<Link> SetUserPasswordToLinkAsync(long userId);

        Task<Link> ResetPasswordToLinkAsync(long userId);

        Task<Link> ExplainUserPermissionsForEntityToLinkAsync(long id, long userId);

        Task<Link> CreateUploadToLinkAsync();

        Task<Link> FinalizeUploadToLinkAsync();
    }
}
