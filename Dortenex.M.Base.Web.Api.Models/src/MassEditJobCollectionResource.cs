/*
 * A list resource of mass edit job resources that adds no members.
 */
namespace Dortenex.M.Base.Web.Api.Models
{
    public class MassEditJobCollectionResource : ListResource<MassEditJobResource>
    {
        public MassEditJobCollectionResource()
        {
        }
    }
}
