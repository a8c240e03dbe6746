/*
 * Typed list of user resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class UserCollectionResource : ListResource<UserResource>
    {
    }
}
