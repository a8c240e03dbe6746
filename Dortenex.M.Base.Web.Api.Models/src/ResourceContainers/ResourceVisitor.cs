using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Base.Web.Api.Models.ResourceContainers
{
    /// <summary>
    /// Pulls entity or definition resources out of the response shapes the API returns, for uniform
    /// processing.
    /// </summary>
    public static class ResourceVisitor
    {
        /// <summary>
        /// Get all entity resources from the content resource.
        /// </summary>
        /// <param name="content">The content should be either an <see cref="EntityResource"/>, <see cref="EntityCollectionResource"/>, or any implementation of <see cref="IEntityResourceContainer"/>.</param>
        public static ICollection<EntityResource> GetEntities(object content)
        {
            // Always returns a list, empty for null or unrecognized content.
            var result = new List<EntityResource>();

            if (content is EntityResource entity)
            {
                result.Add(entity);
            }
            else if (content is EntityCollectionResource collection)
            {
                foreach (var item in collection.Items ?? result)
                {
                    result.Add(item);
                }
            }
            else if (content is IEntityResourceContainer container)
            {
                foreach (var item in container.GetEntityResources() ?? result)
                {
                    result.Add(item);
                }
            }
            else if (content is QueryResultResource queryResult)
            {
                // Unlike the other branches, Items is enumerated without a null fallback;
                // documents without an entity are skipped.
                foreach (var document in queryResult.Items)
                {
                    if (document.Entity != null)
                    {
                        result.Add(document.Entity);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get all entity definition resources from the content resource.
        /// </summary>
        /// <param name="content">The content should be either an <see cref="EntityDefinitionResource"/>, <see cref="EntityDefinitionCollectionResource"/>, or any implementation of <see cref="IEntityDefinitionResourceContainer"/>.</param>
        public static ICollection<EntityDefinitionResource> GetDefinitions(object content)
        {
            // Null or unrecognized content yields an empty list, never null.
            var result = new List<EntityDefinitionResource>();

            if (content is EntityDefinitionResource definition)
            {
                result.Add(definition);

                return result;
            }
            else if (content is EntityDefinitionCollectionResource collection)
            {
                // A null Items falls back to the empty result, so nothing is added.
                foreach (var item in collection.Items ?? result)
                {
                    result.Add(item);
                }

                return result;
            }
            else if (content is IEntityDefinitionResourceContainer container)
            {
                foreach (var item in container.GetDefinitionResources() ?? result)
                {
                    result.Add(item);
                }

                return result;
            }

            return result;
        }
    }
}
