/*
 * Turns a QueryResultResource into typed results holding either ids or entities, for a one-off
 * query or for a scroll.
 */
using Dortenex.M.Base.Querying;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Resources.Base;

using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IQueryingMapper
    {
        Task<IIdQueryResult> MapEntityIdQueryResult(QueryResultResource resource, Query query);

        /// <summary>
        /// The scroll mappings take an offset instead of the Query, while entity query mapping also
        /// takes the load configuration.
        /// </summary>
        Task<IIdScrollResult> MapEntityIdScrollResult(QueryResultResource resource, long offset);

        Task<IEntityQueryResult> MapEntityQueryResult(QueryResultResource resource, Query query, IEntityLoadConfiguration loadConfiguration);

        Task<IEntityScrollResult> MapEntityScrollResult(QueryResultResource resource, long offset);
    }
}
