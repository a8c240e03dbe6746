/*
 * Typed list of job status resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models.Status
{
    public class JobStatusCollectionResource : ListResource<JobStatusResource>
    {
    }
}
