/*
 * Typed list of queue resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models.Status
{
    public class QueueCollectionResource : ListResource<QueueResource>
    {
    }
}
