/*
 * Typed list of user group resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class UsergroupCollectionResource : ListResource<UsergroupResource>
    {
    }
}
