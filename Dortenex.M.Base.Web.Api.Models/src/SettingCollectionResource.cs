/*
 * Typed list of setting resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class SettingCollectionResource : ListResource<SettingResource>
    {
    }
}
