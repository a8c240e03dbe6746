/*
 * Declares the internal contract for reading a named relation of an entity, either as a typed
 * relation object or as the raw RelationResource.
 */
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Resources.Base;
using RelationResource = Dortenex.M.Sdk.Resources.Base.RelationResource;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Net.Http;
using Newtonsoft.Json;
using Dortenex.M.Sdk.WebClient.Mappers;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal interface IRelationClient
    {
        /// <summary>
        /// T must be a reference type implementing IRelation, so the caller chooses the concrete
        /// relation shape it receives.
        /// </summary>
        Task<T> GetRelationAsync<T>(long entityId, string name)
            where T : class, IRelation;

        Task<RelationResource> GetRelationResourceAsync(long entityId, string name);
    }
}
