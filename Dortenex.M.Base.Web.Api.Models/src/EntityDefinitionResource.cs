namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// An entity definition.
    /// </summary>
    public class EntityDefinitionResource : Resource
    {
    }

    /// <summary>
    /// A list of entity definitions.
    /// </summary>
    public class EntityDefinitionCollectionResource : ListResource<EntityDefinitionResource>
    {
    }
}
