/*
 * Converts an API info resource into the client-side ApiInfo model, copying both version fields
 * and wrapping the route table in an ApiRoutesDictionary; a null resource maps to null.
 */
using Dortenex.M.Sdk.Resources.Portal;
using Dortenex.M.Sdk.WebClient.Models;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal class ApiResourceMapper : IApiResourceMapper
    {
        public ApiInfo Map(ApiInfoResource resource)
        {
            if (resource == null)
                return null;

            return new ApiInfo
            {
                FileVersion = resource.FileVersion,
                MinimumSdkVersion = resource.MinimumSdkVersion,
                Routes = new ApiRoutesDictionary(resource.Routes)
            };
        }
    }
}
