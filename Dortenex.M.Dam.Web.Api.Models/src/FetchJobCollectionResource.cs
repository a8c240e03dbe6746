/*
 * Gives the generic list resource a concrete type for lists of fetch jobs.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Dortenex.M.Base.Web.Api.Models;

    public class FetchJobCollectionResource : ListResource<FetchJobResource>
    {
    }
}
