/*
 * Converts an ApiInfoResource from the API into the SDK's ApiInfo model.
 */
using Dortenex.M.Sdk.Resources.Portal;
using Dortenex.M.Sdk.WebClient.Models;


namespace Dortenex.M.Sdk.WebClient.Mappers
{
    interface IApiResourceMapper
    {
        ApiInfo Map(ApiInfoResource resource);
    }
}
