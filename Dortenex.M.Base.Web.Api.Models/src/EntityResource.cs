namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// An entity, the base of the user and user group resources.
    /// </summary>
    public class EntityResource : Resource
    {
    }

    /// <summary>
    /// A list of entities.
    /// </summary>
    public class EntityCollectionResource : ListResource<EntityResource>
    {
    }
}
