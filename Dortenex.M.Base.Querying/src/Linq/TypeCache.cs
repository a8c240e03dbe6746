/*
 * Resolves, once, the reflection handles for the entity properties and extension methods that the
 * LINQ translators recognize inside expression trees. The static constructor fills every field
 * before first use, and QueryModelVisitor compares expression nodes against them with Equals, so
 * each handle must point to the exact overload or property that a query binds to. A method or
 * property that cannot be found leaves its field null, and any comparison against it then fails to
 * match. An exception thrown while resolving makes every later access to the class fail with a
 * TypeInitializationException.
 */
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace Dortenex.M.Base.Querying.Linq
{
    internal static class TypeCache
    {
        #region Public Members

        // Entity
        public static readonly MethodInfo PropertyMethod;

        public static readonly MethodInfo CulturePropertyMethod;

        public static readonly MethodInfo ParentMethod;

        /// <summary>
        /// Enumerable and array variants are cached separately because a call expression binds to
        /// one specific overload, and Equals matches only the overload actually used in the query.
        /// </summary>
        public static readonly MethodInfo PropertyInEnumerableMethod;

        public static readonly MethodInfo PropertyInArrayMethod;

        public static readonly MethodInfo ContainsMethod;

        public static readonly MethodInfo StartsWithMethod;

        public static readonly MethodInfo EndsWithMethod;

        public static readonly MethodInfo ParentInEnumerableMethod;

        public static readonly MethodInfo ParentInArrayMethod;

        public static readonly MemberInfo IdMember;

        public static readonly MemberInfo IdentifierMember;

        public static readonly MemberInfo DefinitionIdMember;

        public static readonly MethodInfo IdInEnumerableMethod;

        public static readonly MethodInfo IdInArrayMethod;

        public static readonly MemberInfo DefinitionNameMember;

        public static readonly MethodInfo IdentifierInEnumerableMethod;

        public static readonly MethodInfo IdentifierInArrayMethod;

        public static readonly MemberInfo CreatedByIdMember;

        public static readonly MemberInfo CreatedByUsernameMember;

        public static readonly MemberInfo ModifiedByIdMember;

        public static readonly MemberInfo ModifiedByUsernameMember;

        public static readonly MemberInfo CreatedOnMember;

        public static readonly MemberInfo ModifiedOnMember;

        /// <summary>
        /// Handles for the load-option calls read from the select clause. Each takes the entity
        /// receiver and one option argument.
        /// </summary>
        public static readonly MethodInfo WithProperties;

        public static readonly MethodInfo WithRelations;

        public static readonly MethodInfo InCultures;

        public static readonly MethodInfo LoadConfiguration;

        #endregion Public Members

        #region Static Constructor

        static TypeCache()
        {
            // Entity
            var queryableEntityType = typeof(IQueryableEntity);

            // GetProperty returns null when a name has no matching public property, which leaves
            // that field null and the corresponding sorting unmatched.
            IdMember = queryableEntityType.GetProperty("Id");
            IdentifierMember = queryableEntityType.GetProperty("Identifier");
            DefinitionIdMember = queryableEntityType.GetProperty("DefinitionId");
            DefinitionNameMember = queryableEntityType.GetProperty("DefinitionName");
            CreatedByIdMember = queryableEntityType.GetProperty("CreatedById");
            CreatedByUsernameMember = queryableEntityType.GetProperty("CreatedByUsername");
            ModifiedByIdMember = queryableEntityType.GetProperty("ModifiedById");
            ModifiedByUsernameMember = queryableEntityType.GetProperty("ModifiedByUsername");
            CreatedOnMember = queryableEntityType.GetProperty("CreatedOn");
            ModifiedOnMember = queryableEntityType.GetProperty("ModifiedOn");

            // Id
            var queryableIdExtensionType = typeof(QueryableIdExtensions);

            // Both In overloads share a name, so the parameter types select between the
            // IEnumerable<long> and long[] forms. The receiver comes first because extension
            // methods are static.
            IdInEnumerableMethod = queryableIdExtensionType.GetMethod("In", new[] { typeof(QueryableId), typeof(IEnumerable<long>) });
            IdInArrayMethod = queryableIdExtensionType.GetMethod("In", new[] { typeof(QueryableId), typeof(long[]) });

            // Property and Relation
            var queryableEntityExtensionType = typeof(QueryableEntityExtensions);

            PropertyMethod = queryableEntityExtensionType.GetMethod("Property", new[] { typeof(IQueryableEntity), typeof(string) });
            CulturePropertyMethod = queryableEntityExtensionType.GetMethod("Property", new[] { typeof(IQueryableEntity), typeof(string), typeof(CultureInfo) });
            // With no parameter types given, the lookup succeeds only if exactly one public method
            // named Parent exists; otherwise GetMethod throws AmbiguousMatchException.
            ParentMethod = queryableEntityExtensionType.GetMethod("Parent");

            // These lookups use the interface parameter types declared on the extension methods,
            // while QueryModelVisitor reads the constant arguments as the concrete option classes.
            WithProperties = queryableEntityExtensionType.GetMethod("WithProperties", new Type[] { typeof(IQueryableEntity), typeof(IPropertyLoadOption) });
            WithRelations = queryableEntityExtensionType.GetMethod("WithRelations", new Type[] { typeof(IQueryableEntity), typeof(IRelationLoadOption) });
            InCultures = queryableEntityExtensionType.GetMethod("InCultures", new Type[] { typeof(IQueryableEntity), typeof(ICultureLoadOption) });
            LoadConfiguration = queryableEntityExtensionType.GetMethod("LoadConfiguration", new Type[] { typeof(IQueryableEntity), typeof(IQueryLoadConfiguration) });

            var queryablePropertyValueExtensionType = typeof(QueryablePropertyValueExtensions);

            // Property values follow the same pattern. In takes object values, while Contains,
            // StartsWith and EndsWith each take one string, which fixes the overload each resolves
            // to.
            PropertyInEnumerableMethod = queryablePropertyValueExtensionType.GetMethod("In", new[] { typeof(QueryablePropertyValue), typeof(IEnumerable<object>) });
            PropertyInArrayMethod = queryablePropertyValueExtensionType.GetMethod("In", new[] { typeof(QueryablePropertyValue), typeof(object[]) });
            ContainsMethod = queryablePropertyValueExtensionType.GetMethod("Contains", new[] { typeof(QueryablePropertyValue), typeof(string) });
            StartsWithMethod = queryablePropertyValueExtensionType.GetMethod("StartsWith", new[] { typeof(QueryablePropertyValue), typeof(string) });
            EndsWithMethod = queryablePropertyValueExtensionType.GetMethod("EndsWith", new[] { typeof(QueryablePropertyValue), typeof(string) });

            var queryableRelationValueExtensionType = typeof(QueryableRelationValueExtensions);

            // Relation values are compared against long ids, mirroring the id overloads.
            ParentInEnumerableMethod = queryableRelationValueExtensionType.GetMethod("In", new[] { typeof(QueryableRelationValue), typeof(IEnumerable<long>) });
            ParentInArrayMethod = queryableRelationValueExtensionType.GetMethod("In", new[] { typeof(QueryableRelationValue), typeof(long[]) });

            // Identifier
            var queryableIdentifierExtensionType = typeof(QueryableIdentifierExtensions);

            // Identifier In overloads take strings instead of long ids.
            IdentifierInEnumerableMethod = queryableIdentifierExtensionType.GetMethod("In", new[] { typeof(QueryableIdentifier), typeof(IEnumerable<string>) });
            IdentifierInArrayMethod = queryableIdentifierExtensionType.GetMethod("In", new[] { typeof(QueryableIdentifier), typeof(string[]) });
        }

        #endregion Static Constructor
    }
}
