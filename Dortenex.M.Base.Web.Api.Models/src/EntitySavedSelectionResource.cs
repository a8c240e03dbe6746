/*
 * A list resource of saved selection resources that adds no members.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class EntitySavedSelectionResource : ListResource<SavedSelectionResource>
    {
        public EntitySavedSelectionResource()
        {
        }
    }
}
