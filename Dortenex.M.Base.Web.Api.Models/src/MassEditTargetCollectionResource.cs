namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Fixes the ListResource element type to MassEditTargetResource and adds no members.
    /// </summary>
    public class MassEditTargetCollectionResource : ListResource<MassEditTargetResource>
    {
        public MassEditTargetCollectionResource()
        {
        }
    }
}
