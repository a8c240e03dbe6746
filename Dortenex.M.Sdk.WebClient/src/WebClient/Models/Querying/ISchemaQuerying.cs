/*
 * Runs a query, with or without a load configuration, or a scroll request, and returns the raw
 * QueryResultResource, which IQueryingMapper accepts for typed mapping.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Resources.Base;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Querying
{
    internal interface ISchemaQuerying
    {
        Task<QueryResultResource> QueryWithSchemaAsync(Query query, IQueryLoadConfiguration loadConfiguration);

        Task<QueryResultResource> QueryWithSchemaAsync(Query query);

        Task<QueryResultResource> ScrollWithSchemaAsync(ScrollRequest scrollRequest);
    }
}
