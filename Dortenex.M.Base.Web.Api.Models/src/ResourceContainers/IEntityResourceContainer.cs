using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models.ResourceContainers
{
    /// <summary>
    /// Determines whether a resource can hold entities.
    /// </summary>                      
    public interface IEntityResourceContainer
    {
        /// <summary>
        /// Gets the collection of entities held by the resource.
        /// </summary>
        /// <returns>The collection of entities held by the resource.</returns>
        ICollection<EntityResource>? GetEntityResources();
    }
}
