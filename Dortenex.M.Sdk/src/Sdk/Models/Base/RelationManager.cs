/*
 * Holds the relations of one entity, grouped by relation name without regard to case, with each
 * name mapped to a container that keeps that name's relations per role. The constructor seeds the
 * store through AddRelation, and every later addition goes through it as well, so the running
 * count and the duplicate check stay in one place. Plain lookups read only what is held.
 * LoadRelationAsync and LoadRelationsAsync instead fetch the same entity by its id from the
 * client, asking for no cultures or properties and only the wanted relations, and merge the result
 * into the store. Nothing here removes a relation, so the count only grows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    internal class RelationManager
    {
        private readonly IMClient _client;

        private readonly IEntity _entity;

        private readonly ConcurrentDictionary<string, RelationContainer> _relations;

        /// <summary>
        /// Number of relations added through AddRelation, not the number of names; a name holding
        /// relations in two roles counts each of them.
        /// </summary>
        private int _count;

        public RelationManager(IEnumerable<IRelation> relations, IEntity entity, IMClient client)
        {
            SdkGuard.NotNull(nameof(relations), relations);
            SdkGuard.NotNull(nameof(entity), entity);
            SdkGuard.NotNull(nameof(client), client);

            _entity = entity;
            _client = client;
            // Case-insensitive keys let "Foo" and "foo" reach the same container, both when
            // looking up and when adding.
            _relations = new ConcurrentDictionary<string, RelationContainer>(StringComparer.OrdinalIgnoreCase);

            foreach (var relation in relations)
            {
                AddRelation(relation);
            }
        }

        public int Count()
        {
            return _count;
        }

        /// <summary>
        /// Returns null when no relation of that name is held; otherwise the container picks the
        /// relation for the given role, with a null role passed on as is.
        /// </summary>
        public IRelation GetRelation(string name, RelationRole? role = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            if (_relations.TryGetValue(name, out var relation))
            {
                return relation.GetRelation(role);
            }

            return null;
        }

        public IList<IRelation> GetRelations()
        {
            // Count() is only a capacity hint and can exceed the number of names, because one name
            // may hold several relations.
            var result = new List<IRelation>(Count());
            foreach (var relation in _relations.Values)
            {
                // Self-referencing containers contribute all of their relations, others a single
                // one picked with no role.
                if (relation.IsSelfReferencing())
                {
                    result.AddRange(relation.GetRelations());
                }
                else
                {
                    result.Add(relation.GetRelation());
                }
            }

            return result;
        }

        public RelationRole GetRelationRole<T>()
        {
            var type = typeof(T);

            // Child is checked first, so a type assignable to both interfaces yields Child; a type
            // assignable to neither throws.
            if (typeof(IChildRelation).IsAssignableFrom(type))
            {
                return RelationRole.Child;
            }

            if (typeof(IParentRelation).IsAssignableFrom(type))
            {
                return RelationRole.Parent;
            }

            throw new NotSupportedException($"Relation of type '{type.FullName}' is not supported.");
        }

        public async Task<IRelation> LoadRelationAsync(string relationName, RelationRole? role)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(relationName), relationName);
            // The lazy-loading check runs before the local lookup, so it applies even when the
            // relation is already held.
            LazyLoadingManager.EnsureLazyLoadingIsPossible(_entity);

            var relation = GetRelation(relationName, role);
            if (relation != null)
            {
                return relation;
            }

            // Fetch the specified relation from the remote source.
            relation = await FetchRelationAsync(relationName, role).ConfigureAwait(false);

            // If the relation was found, then add it.
            if (relation != null)
            {
                // Only a found relation is stored, so one absent on the remote side is fetched
                // again on every later call.
                AddRelation(relation);
            }

            return relation;
        }

        public async Task<bool> LoadRelationsAsync(IRelationLoadOption relationLoadOption)
        {
            SdkGuard.NotNull(nameof(relationLoadOption), relationLoadOption);
            LazyLoadingManager.EnsureLazyLoadingIsPossible(_entity);
            // Skips the remote call when every requested relation is already present; the false
            // result tells the caller nothing was fetched.
            if (!HasMissingRelations(relationLoadOption))
            {
                return false;
            }

            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, PropertyLoadOption.None, relationLoadOption);
            var tempEntity = await _client.Entities.GetAsync(_entity.Id.Value, loadConfiguration).ConfigureAwait(false);

            // Only relations not yet held are merged, so ones the fetched entity repeats don't
            // make AddRelation throw.
            ImportMissingRelations(tempEntity);
            return true;
        }

        public bool HasMissingRelations(IRelationLoadOption relationLoadOption)
        {
            if (relationLoadOption == null)
            {
                return false;
            }

            // All reports missing without inspecting the store, so LoadRelationsAsync always
            // fetches for it.
            if (relationLoadOption.LoadOption == LoadOption.All)
            {
                return true;
            }

            if (relationLoadOption.LoadOption == LoadOption.None
                || relationLoadOption.Relations == null
                || !relationLoadOption.Relations.Any())
            {
                return false;
            }

            var missingRelation = false;
            var relationSpecifications = relationLoadOption.Relations.ToArray();
            // Stops at the first specification not found; with specs A and B where A is absent, B
            // is never checked.
            for (var i = 0; !missingRelation && i < relationSpecifications.Length; i++)
            {
                var specification = relationSpecifications[i];
                missingRelation = !Exists(specification.Name, specification.Role);
            }

            return missingRelation;
        }

        public bool Exists(string relationName, RelationRole? role)
        {
            var relationExists = false;
            if (_relations.TryGetValue(relationName, out var loadedRelations))
            {
                // Without a role, any relation under the name counts as present.
                if (!role.HasValue)
                {
                    relationExists = loadedRelations.Any();
                }
                else
                {
                    relationExists = loadedRelations.RelationExists(role.Value);
                }
            }

            return relationExists;
        }

        public void ImportMissingRelations(IEntity tempEntity)
        {
            foreach (var relation in tempEntity.Relations)
            {
                if (Exists(relation.Name, relation.Role))
                {
                    continue;
                }

                AddRelation(relation);
            }
        }

        private async Task<IRelation> FetchRelationAsync(string relationName, RelationRole? role)
        {
            var loadOption = new RelationLoadOption(relationName);
            var loadConfiguration = new EntityLoadConfiguration(CultureLoadOption.None, PropertyLoadOption.None, loadOption);
            var tempEntity = await _client.Entities.GetAsync(_entity.Id.Value, loadConfiguration).ConfigureAwait(false);

            // A null entity from the client yields null rather than an exception.
            return tempEntity?.GetRelation(relationName, role);
        }

        private void AddRelation(IRelation relation)
        {
            if (!_relations.TryGetValue(relation.Name, out var relations))
            {
                relations = new RelationContainer(relation.Name);
                // The container is created on the first use of a name and then filled by
                // SetRelation below.
                _relations.TryAdd(relation.Name, relations);
            }

            if (relations.RelationExists(relation.Role))
            {
                // A second relation with the same name and role is rejected, so the constructor's
                // input must not repeat a name and role pair.
                throw new InternalException($"Relation '{relation.Name}' with role '{relation.Role.ToString()}' was already added.");
            }

            relations.SetRelation(relation);
            _count += 1;
        }
    }
}
