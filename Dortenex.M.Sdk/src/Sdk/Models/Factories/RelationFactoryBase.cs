/*
 * Turns relation definitions into relation objects. CreateRelations loops over the definitions and
 * calls CreateRelation for each one. CreateRelation chooses one of four abstract creation methods
 * from the definition's role and cardinality. An unsupported combination, or a creator that
 * returns null, makes CreateRelation throw InternalException, which also ends CreateRelations
 * without returning a partial list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Models.Base;

using Array = System.Array;

namespace Dortenex.M.Sdk.Models.Factories
{
    /// <summary>
    /// The base implementation of <see cref="IRelationFactory"/>
    /// </summary>
    public abstract class RelationFactoryBase : IRelationFactory
    {
        /// <inheritdoc />
        public IList<IRelation> CreateRelations(IEnumerable<IRelationDefinition> definitions)
        {
            if (definitions == null)
            {
                // A null sequence yields a shared empty array instead of an exception. Being an
                // array, it cannot be added to through IList.
                return Array.Empty<IRelation>();
            }

            // Count enumerates the definitions once to size the list, and the loop below
            // enumerates them a second time.
            var relations = new List<IRelation>(definitions.Count());
            foreach (var definition in definitions)
            {
                // The relations keep the same order as their definitions; if any one definition
                // fails, the whole call throws.
                var relation = CreateRelation(definition);

                relations.Add(relation);
            }

            return relations;
        }

        /// <inheritdoc />
        public IRelation CreateRelation(IRelationDefinition definition)
        {
            Utilities.SdkGuard.NotNull(nameof(definition), definition);

            IRelation relation = null;
            // For the parent role, ManyToMany and OneToMany both produce a parent-to-many-children
            // relation, and OneToOne produces a parent-to-one-child relation.
            if (definition.Role == RelationRole.Parent)
            {
                if (definition.Cardinality == RelationCardinality.ManyToMany || definition.Cardinality == RelationCardinality.OneToMany)
                {
                    relation = CreateParentToManyChildrenRelation(definition);
                }
                else if (definition.Cardinality == RelationCardinality.OneToOne)
                {
                    relation = CreateParentToOneChildRelation(definition);
                }
            }
            else if (definition.Role == RelationRole.Child)
            {
                // For the child role, only ManyToMany produces a child-to-many-parents relation.
                // OneToOne and OneToMany both give a child-to-one-parent relation, so the child
                // side of a OneToMany definition has a single parent.
                if (definition.Cardinality == RelationCardinality.ManyToMany)
                {
                    relation = CreateChildToManyParentsRelation(definition);
                }
                else if (definition.Cardinality == RelationCardinality.OneToOne || definition.Cardinality == RelationCardinality.OneToMany)
                {
                    relation = CreateChildToOneParentRelation(definition);
                }
            }

            // This covers a role other than Parent or Child, a cardinality not matched above, and
            // a subclass creator that returned null.
            if (relation == null)
            {
                throw new InternalException($"Relation with name '{definition.Name}', cardinality '{definition.Cardinality}' and role '{definition.Role}' is not supported.");
            }

            return relation;
        }

        /// <summary>
        /// Creates an instance of <see cref="IParentToManyChildrenRelation"/>.
        /// </summary>
        /// <param name="definition">The relation definition.</param>
        /// <returns>A single relation.</returns>
        public abstract IParentToManyChildrenRelation CreateParentToManyChildrenRelation(IRelationDefinition definition);

        /// <summary>
        /// Creates an instance of <see cref="IChildToManyParentsRelation"/>.
        /// </summary>
        /// <param name="definition">The relation definition.</param>
        /// <returns>A single relation.</returns>
        public abstract IChildToManyParentsRelation CreateChildToManyParentsRelation(IRelationDefinition definition);

        /// <summary>
        /// Creates an instance of <see cref="IChildToOneParentRelation"/>.
        /// </summary>
        /// <param name="definition">The relation definition.</param>
        /// <returns>A single relation.</returns>
        public abstract IChildToOneParentRelation CreateChildToOneParentRelation(IRelationDefinition definition);

        /// <summary>
        /// Creates an instance of <see cref="IParentToOneChildRelation"/>.
        /// </summary>
        /// <param name="definition">The relation definition.</param>
        /// <returns>A single relation.</returns>
        public abstract IParentToOneChildRelation CreateParentToOneChildRelation(IRelationDefinition definition);
    }
}
