/*
 * Converts entity resources into SDK entities using a MinimalSchema, and entities back into
 * resources, either in full or limited to their dirty members.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IEntityMapper
    {
        /// <summary>
        /// Schemas arrive as a string-keyed dictionary, so one call can map resources that use
        /// different schemas.
        /// </summary>
        Task<IList<IEntity>> MapEntitiesAsync(IEnumerable<EntityResource> collection, IDictionary<string, MinimalSchema>  schemas);

        Task<IEntity> MapEntityAsync(EntityResource resource, MinimalSchema schema);

        Task<EntityResource> MapDirtiesToResourceAsync(IEntity entity);

        Task<EntityResource> ToResourceAsync(IEntity entity);
    }
}
