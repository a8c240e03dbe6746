using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Resources.Base;
using EntityResource = Dortenex.M.Sdk.Resources.Base.EntityResource;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Models.Relations;
using RelationResource = Dortenex.M.Sdk.Resources.Base.RelationResource;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    /// <summary>
    /// Maps relations between entity resources and relation models, resolving entity links to ids
    /// and ids back to links through the client's link helper.
    /// </summary>
    internal class RelationMapper
    {
        private readonly IExtendedMClient _client;

        public RelationMapper(IExtendedMClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Maps a result of an entity load or create request into a collection of <see cref="IRelation"/> instances.
        /// </summary>
        /// <param name="resource">The entity resource to map the data from.</param>
        /// <param name="schemaWrapper">The schema wrapper to use to map the data.</param>
        /// <returns>The mapped relations.</returns>
        internal async Task<IList<IRelation>> MapRelationsAsync(EntityResource resource, MinimalSchema schemaWrapper)
        {
            // The schema drives the loop, so relations present on the resource but absent from the
            // schema are never mapped.
            var mapped = new List<IRelation>(schemaWrapper.Relations.Count);
            foreach (var definition in schemaWrapper.Relations)
            {
                var name = definition.Name;
                var cardinality = RelationCardinalityMapper.Map((Sdk.Resources.Base.Cardinality)definition.Cardinality);
                var role = RelationRoleMapper.Map((Sdk.Resources.Base.Role)definition.Role);

                // Try to get the nested relation data.
                if (!resource.Relations.TryGetValue(definition.Name, out var resourceObj))
                {
                    var msg = $"[Internal] Relation with name '{definition.Name}' was on schema, but not on the entity resource.";
                    _client.Logger.Warn(msg);
                    continue;
                }

                // When the resource object could not be parsed, log it and move on to the next iteration.
                if (!(resourceObj is RelationResource data))
                {
                    var msg = $"[Internal] Relation with name '{definition.Name}' was on the entity resource, but the relation was not nested.";
                    _client.Logger.Warn(msg);
                    continue;
                }

                // This can be null if the implementation is not supported due the malformed server response.
                IRelation relation = null;

                switch (role)
                {
                    // ManyToMany maps to the many-children shape on the parent side and to the
                    // many-parents shape on the child side.
                    case RelationRole.Parent:
                        // If the cardinality is 'parent-to-many', use the corresponding implementation.
                        if (cardinality == RelationCardinality.OneToMany || cardinality == RelationCardinality.ManyToMany)
                        {
                            var subRelation = new ParentToManyChildrenRelation(name);

                            // A null children list leaves the relation with its default empty
                            // value instead of clearing it.
                            if (data.Children != null)
                            {
                                var ids = await _client.LinkHelper.IdsFromEntitiesAsync(data.Children).ConfigureAwait(false);
                                subRelation.SetValue(ids);
                            }

                            relation = subRelation;
                        }
                        // If the cardinality is 'parent-to-one', use the corresponding implementation.
                        else if (cardinality == RelationCardinality.OneToOne)
                        {
                            var subRelation = new ParentToOneChildRelation(name);

                            if (data.Child != null)
                            {
                                var id = await _client.LinkHelper.IdFromEntityAsync(data.Child).ConfigureAwait(false);
                                subRelation.Child = id;
                            }

                            relation = subRelation;
                        }

                        break;
                    case RelationRole.Child:
                        // If the cardinality is 'child-to-many', use the corresponding implementation.
                        if (cardinality == RelationCardinality.ManyToMany)
                        {
                            var subRelation = new ChildToManyParentsRelation(name);

                            if (data.Parents != null)
                            {
                                var ids = await _client.LinkHelper.IdsFromEntitiesAsync(data.Parents).ConfigureAwait(false);
                                subRelation.SetIds(ids);
                            }

                            relation = subRelation;
                        }
                        // If the cardinality is 'child-to-one', use the corresponding implementation.
                        else if (cardinality == RelationCardinality.OneToOne || cardinality == RelationCardinality.OneToMany)
                        {
                            var subRelation = new ChildToOneParentRelation(name);

                            if (data.Parent != null)
                            {
                                var id = await _client.LinkHelper.IdFromEntityAsync(data.Parent).ConfigureAwait(false);
                                subRelation.Parent = id;
                            }

                            relation = subRelation;
                        }

                        break;
                }

                // Make sure the relation was not null, otherwise throw an exception.
                if (relation == null)
                {
                    throw new InternalException($"A relation with cardinality '{definition.Cardinality.ToString()}' and role '{definition.Role.ToString()}' is not supported.");
                }

                mapped.Add(relation);
            }

            return mapped;
        }

        /// <summary>
        /// Maps the <see cref="IRelation"/> instances that are available on the given <see cref="entity"/> into their respective resource objects.
        /// </summary>
        /// <param name="entity">The entity whose relations are mapped.</param>
        /// <returns>The relation resources keyed by relation name.</returns>
        internal async Task<IDictionary<string, object>> MapRelationsAsync(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            return await MapRelationsToResourcesAsync(entity.Relations).ConfigureAwait(false);
        }

        /// <summary>
        /// Maps the dirty <see cref="IRelation"/> instances that are available on the given <see cref="entity"/> into their respective resource objects.
        /// </summary>
        /// <param name="entity">The entity whose dirty relations are mapped.</param>
        /// <returns>The relation resources keyed by relation name.</returns>
        internal async Task<IDictionary<string, object>> MapDirtyRelationsAsync(IEntity entity)
        {
            SdkGuard.NotNull(nameof(entity), entity);

            // Names are collected first so that every relation sharing a dirty relation's name is
            // mapped, not only the dirty instance, and the merge below then sees all halves.
            var relations = new HashSet<string>(
                entity.Relations
                    .Where(x => x.IsDirty)
                    .Select(r => r.Name));

            return await MapRelationsToResourcesAsync(entity.Relations.Where(r => relations.Contains(r.Name))).ConfigureAwait(false);
        }

        public async Task<RelationResource> MapRelationToResourceAsync(IRelation relation)
        {
            var resource = new RelationResource();
            // Security inheritance is copied for every child relation before the shape-specific
            // branches run.
            if (relation is IChildRelation child)
            {
                resource.InheritsSecurity = child.InheritsSecurity;
            }

            if (relation is IChildToManyParentsRelation childMultiP)
            {
                var parents = await _client.LinkHelper.EntitiesToLinksAsync(childMultiP.Parents).ConfigureAwait(false);
                resource.Parents = parents.Select(x => new EntityLink(x.Uri));
            }
            else if (relation is IChildToOneParentRelation childSingleP)
            {
                if (childSingleP.Parent != null)
                {
                    var parent = await _client.LinkHelper.EntityToLinkAsync(childSingleP.Parent.Value).ConfigureAwait(false);
                    resource.Parent = new EntityLink(parent.Uri);
                }
            }
            else if (relation is IParentToManyChildrenRelation parentMultiC)
            {
                var children = await _client.LinkHelper.EntitiesToLinksAsync(parentMultiC.Children).ConfigureAwait(false);
                resource.Children = children.Select(x => new EntityLink(x.Uri));
            }
            else if (relation is IParentToOneChildRelation parentSingleC)
            {
                if (parentSingleC.Child != null)
                {
                    var childLink = await _client.LinkHelper.EntityToLinkAsync(parentSingleC.Child.Value).ConfigureAwait(false);
                    resource.Child = new EntityLink(childLink.Uri);
                }
                else
                    resource.Child = null;
            }
            else
                throw new InternalException($"Relation of type '{relation.GetType().Name}' is not supported");

            return resource;
        }

        /// <summary>
        /// Maps a collection of <see cref="IRelation"/> instances into a key value according to their <see cref="IRelation.Name"/>
        /// </summary>
        /// <param name="relations">The relations to map.</param>
        private async Task<IDictionary<string, object>> MapRelationsToResourcesAsync(IEnumerable<IRelation> relations)
        {
            // The relations are enumerated twice, once for the count and once for the loop, so a
            // lazy query runs twice.
            var dict = new Dictionary<string, object>(relations.Count());
            foreach (var relation in relations)
            {
                var resource = await MapRelationToResourceAsync(relation).ConfigureAwait(false);

                // Two relations with the same name, such as the parent and child sides, are merged
                // into one resource rather than rejected as a duplicate key.
                if (dict.ContainsKey(relation.Name))
                {
                    var merged = RelationResource.Merge((RelationResource)dict[relation.Name], resource);
                    dict[relation.Name] = merged;
                }
                else
                    dict.Add(relation.Name, resource);
            }

            return dict;
        }
    }
}
