using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models.ResourceContainers
{
    /// <summary>
    /// Determines whether a resource can hold entity definitions.
    /// </summary>      
    public interface IEntityDefinitionResourceContainer
    {
        /// <summary>
        /// Gets the collection of entity definitions held by the resource.
        /// </summary>
        /// <returns>The collection of entity definitions held by the resource.</returns>
        ICollection<EntityDefinitionResource> GetDefinitionResources();
    }

}
