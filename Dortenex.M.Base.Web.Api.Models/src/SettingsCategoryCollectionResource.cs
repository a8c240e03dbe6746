/*
 * Typed list of settings category resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class SettingsCategoryCollectionResource : ListResource<SettingsCategoryResource>
    {
    }
}
