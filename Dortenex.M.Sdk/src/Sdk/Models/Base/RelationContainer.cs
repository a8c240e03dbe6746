/*
 * Holds the relations that share one name on an entity, with at most one slot for the Parent role
 * and one for the Child role. SetRelation fills the slot that matches the relation's role, and
 * only accepts a relation whose name is exactly RelationName. When both slots are filled the
 * relation is self-referencing: the lookup without a role then throws and asks the caller to give
 * a role, while the lookups by role still work. A role other than Parent or Child causes
 * InternalException in each method that takes a role.
 */
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

using System;

namespace Dortenex.M.Sdk.Models.Base
{
    internal class RelationContainer
    {
        public string RelationName { get; }

        public IRelation ParentRelation { get; private set; }

        public IRelation ChildRelation { get; private set; }

        public RelationContainer(string relationName)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(relationName), relationName);

            RelationName = relationName;
        }

        public IRelation GetRelation()
        {
            // When both roles are filled there is no single answer, so the caller must pass a
            // role.
            if (IsSelfReferencing())
            {
                throw new InvalidOperationException($"Relation '{RelationName}' is self referencing and multiple relation instances match. Specify the relation role.");
            }

            // With only one slot filled, that relation is returned; when neither is filled, the
            // result is null.
            return ParentRelation ?? ChildRelation;
        }

        public IRelation GetRelation(RelationRole? role)
        {
            // A null role falls back to the lookup without a role, which can throw for
            // self-referencing relations.
            return role.HasValue == false ? GetRelation() : GetRelation(role.Value);
        }

        public IRelation GetRelation(RelationRole role)
        {
            if (role == RelationRole.Parent)
            {
                // May return null when this role has not been set; use RelationExists to tell the
                // difference.
                return ParentRelation;
            }

            if (role == RelationRole.Child)
            {
                return ChildRelation;
            }

            throw new InternalException($"Role '{role}' is not supported.");
        }

        /// <summary>
        /// The array is ordered Parent then Child and never contains nulls; when nothing is set it
        /// is empty.
        /// </summary>
        public IRelation[] GetRelations()
        {
            if (ParentRelation != null && ChildRelation != null)
            {
                return new[] { ParentRelation, ChildRelation };
            }

            if (ParentRelation != null)
            {
                return new[] { ParentRelation };
            }

            if (ChildRelation != null)
            {
                return new[] { ChildRelation };
            }

            return Array.Empty<IRelation>();
        }

        public bool RelationExists(RelationRole role)
        {
            if (role == RelationRole.Parent)
            {
                return ParentRelation != null;
            }

            if (role == RelationRole.Child)
            {
                return ChildRelation != null;
            }

            throw new InternalException($"Role '{role.ToString()}' is not supported.");
        }

        public void SetRelation(IRelation relation)
        {
            SdkGuard.NotNull(nameof(relation), relation);

            // Uses an ordinal, case-sensitive comparison, so "Tags" and "tags" do not match even
            // though property lookups elsewhere ignore case.
            if (RelationName != relation.Name)
            {
                throw new InternalException("Relation names do not match.");
            }

            if (relation.Role == RelationRole.Parent)
            {
                // Setting a role that is already filled replaces the earlier relation without any
                // warning.
                ParentRelation = relation;
            }
            else
            if (relation.Role == RelationRole.Child)
            {
                ChildRelation = relation;
            }
            else
            {
                throw new InternalException($"Role '{relation.Role.ToString()}' is not supported.");
            }
        }

        public bool Any()
        {
            return ParentRelation != null || ChildRelation != null;
        }

        /// <summary>
        /// Only true when both roles are present; a single role is never self-referencing.
        /// </summary>
        public bool IsSelfReferencing()
        {
            return ParentRelation != null && ChildRelation != null;
        }
    }
}
