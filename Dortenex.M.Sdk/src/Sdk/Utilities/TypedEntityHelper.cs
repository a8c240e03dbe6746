/*
 * Casts entities from the general IEntity contract to a specific entity type, one at a time or as
 * a list, and throws when an entity is of another type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Utilities
{
    internal static class TypedEntityHelper
    {
        internal static T CastEntity<T>(IEntity entity) where T : class, IEntity
        {
            if (entity == null)
                return null;

            var cast = entity as T;
            if (cast == null)
                throw new InvalidOperationException($"Cannot convert entity with id '{entity.Id}' and definition name {entity.DefinitionName}' to '{typeof(T).Name}'.");

            return cast;
        }

        internal static IList<T> CastEntities<T>(IEnumerable<IEntity> entities) where T : class, IEntity
        {
            // A null sequence gives an empty array rather than null, while null items inside come
            // back as null through CastEntity.
            if (entities == null)
                return Array.Empty<T>();
            
            var list = new List<T>(entities.Count());
            foreach (var entity in entities)
            {
                var cast = CastEntity<T>(entity);
                list.Add(cast);
            }
            
            return list;
        }
    }
}
