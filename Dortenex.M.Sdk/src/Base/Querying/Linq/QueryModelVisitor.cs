/*
 * Converts a re-linq QueryModel into a Query object. GetQuery creates a fresh visitor, and the
 * base class's VisitQueryModel calls back into the overrides. Each override writes one part of the
 * shared Query property. Where clauses become an And-combined filter, the select chain becomes a
 * load configuration, orderings become a Sorting list, and Skip/Take become paging values. Joins,
 * additional from clauses and any other result operator throw NotSupportedException. TypeCache
 * holds the reflection handles that the visitor compares method calls and member accesses against
 * by equality.
 */
using Remotion.Linq;
using Remotion.Linq.Clauses;
using Remotion.Linq.Clauses.ResultOperators;
using Dortenex.M.Base.Querying.Filters;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Base.Querying.Linq
{
    /// <summary>
    /// Represents a linq <see cref="QueryModel"/> visitor which can be used to create a <see cref="Query"/> object.
    /// </summary>
    public class QueryModelVisitor : QueryModelVisitorBase
    {
        /// <summary>
        ///	Returns a <see cref="Query"/> object corresponding to the visited <see cref="QueryModel"/>. 
        /// </summary>
        /// <param name="queryModel">The querymodel to visit.</param>
        /// <returns>Returns the created <see cref="Query"/>.</returns>
        public static Query GetQuery(QueryModel queryModel)
        {
            // A new instance per call keeps each Query separate, because the visit methods write
            // into this instance's Query property instead of returning values.
            var queryModelVisitor = new QueryModelVisitor();
            // The base implementation walks the main from clause, then the body clauses such as
            // where and order by, then the select clause and result operators, dispatching to the
            // overrides below.
            queryModelVisitor.VisitQueryModel(queryModel);
            // Parts that never appear in the model keep their defaults on the new Query: for
            // example, a query without a where clause leaves Filter null.
            return queryModelVisitor.Query;
        }

        /// <summary>
        /// Gets the query built up while visiting the query model.
        /// </summary>
        private Query Query { get; set; } = new Query();

        /// <summary>
        /// Initializes a new instance of <see cref="QueryModelVisitor"/>.
        /// </summary>
        private QueryModelVisitor() { }

        /// <inheritdoc />
        public override void VisitWhereClause(WhereClause whereClause, QueryModel queryModel, int index)
        {
            // The predicate expression is turned into a filter tree by the separate
            // where-expression visitor. Any predicate shape that visitor rejects fails here,
            // before the existing filter is touched.
            QueryFilter whereFilter = WhereExpressionTreeVisitor.CreateFilter(whereClause.Predicate);
            // The first where clause is stored as is, so a single Where produces no composite
            // wrapper.
            if (Query.Filter == null)
            {
                Query.Filter = whereFilter;
            }
            else
            {
                // Each further where clause wraps the filter so far and the new one in an And
                // composite. With three clauses f1, f2, f3 the result is And(And(f1, f2), f3): it
                // nests to the left instead of holding one flat list of three children.
                Query.Filter = new CompositeQueryFilter
                {
                    Children = new[] { Query.Filter, whereFilter },
                    CombineMethod = CompositeFilterOperator.And
                };
            }
        }

        /// <inheritdoc />
        public override void VisitSelectClause(SelectClause selectClause, QueryModel queryModel)
        {
            // Parsing starts from the Ids configuration. A selector that is not a method call,
            // such as the plain entity, leaves this starting value unchanged.
            QueryLoadConfiguration queryLoadConfiguration = new QueryLoadConfiguration(QueryLoadConfiguration.Ids);
            // The selector's chain of load-option calls is applied on top of the starting
            // configuration. The result replaces the current value instead of being merged with
            // it.
            queryLoadConfiguration = ParseSelectClause(selectClause.Selector, queryLoadConfiguration);
            // Assigned on every select clause visit, so a query with no load-option calls still
            // ends up with the Ids configuration instead of null.
            Query.LoadConfiguration = queryLoadConfiguration;
        }

        /// <inheritdoc />
        protected override void VisitOrderings(System.Collections.ObjectModel.ObservableCollection<Ordering> orderings, QueryModel queryModel, OrderByClause orderByClause)
        {
            // Only Desc maps to a descending sort, and every other direction value falls back to
            // ascending.
            static QuerySortOrder GetOrder(OrderingDirection direction)
            {
                return direction == OrderingDirection.Desc ? QuerySortOrder.Desc : QuerySortOrder.Asc;
            }

            // The list is built fresh for each OrderByClause and is assigned at the end. A later
            // OrderByClause therefore replaces the sortings of an earlier one instead of appending
            // to them.
            List<Sorting> sortings = new List<Sorting>();

            // The orderings keep their ThenBy order, so the first item becomes the primary sort
            // key and later items break ties.
            foreach (var ordering in orderings)
            {
                // Only two expression shapes can be sorted on: calls to the Property extension
                // overloads, and direct reads of the audit or definition members in TypeCache.
                // Every other shape, and any call or member that matches none of the checks, falls
                // through to the NotSupportedException at the bottom of the loop.
                if (ordering.Expression is MethodCallExpression orderingCallExpression)
                {
                    // MethodInfo equality is checked against the two-argument overload. The
                    // culture overload is a different MethodInfo and is handled by the next
                    // branch.
                    if (orderingCallExpression.Method.Equals(TypeCache.PropertyMethod))
                    {
                        // Arguments[0] is the entity and Arguments[1] is the property name. The
                        // cast below also requires that argument to be a ConstantExpression, so a
                        // name computed from a captured variable that was not evaluated to a
                        // constant throws InvalidCastException.
                        ExpressionArgumentGuard.GuardArgNotNullOrEmpty(orderingCallExpression, 1);
                        
                        // Property sorts use the user-supplied name as the field, unlike the
                        // system sorts below, which use fixed field names.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.Property,
                            Field = (string)((ConstantExpression)orderingCallExpression.Arguments[1]).Value,
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Continue skips the throw at the end of the loop body. Every successful
                        // branch needs one.
                        continue;
                    }

                    // Without a match here, a call to any other method ends up at the throw below
                    // the branches.
                    if (orderingCallExpression.Method.Equals(TypeCache.CulturePropertyMethod))
                    {
                        // The culture overload needs the property name in Arguments[1] as a
                        // non-empty constant and the culture in Arguments[2] as a non-null one.
                        ExpressionArgumentGuard.GuardArgNotNullOrEmpty(orderingCallExpression, 1);
                        // Arguments[2] must hold the CultureInfo constant that is read below.
                        ExpressionArgumentGuard.GuardArgNotNull(orderingCallExpression, 2);

                        // The culture is sent as its Name, so ordering by Property(x, "title", new
                        // CultureInfo("en-US")) produces a sorting with Field "title" and Culture
                        // "en-US".
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.Property,
                            Field = (string)((ConstantExpression)orderingCallExpression.Arguments[1]).Value,
                            Culture = ((System.Globalization.CultureInfo)((ConstantExpression)orderingCallExpression.Arguments[2]).Value).Name,
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the unsupported-expression throw after a culture property sort is
                        // added.
                        continue;
                    }
                }
                else if (ordering.Expression is MemberExpression orderingMemberExpression)
                {
                    // Members are compared against the PropertyInfo objects taken from the
                    // IQueryableEntity interface.
                    if (orderingMemberExpression.Member.Equals(TypeCache.DefinitionIdMember))
                    {
                        // System sorts carry a fixed lowercase field name, not the member name, so
                        // this mapping is what connects the CLR member to the field the Query
                        // expects.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "definition_id",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the definition id sort is added.
                        continue;
                    }
                    // Maps DefinitionName to the system field definition_name.
                    if (orderingMemberExpression.Member.Equals(TypeCache.DefinitionNameMember))
                    {
                        // Same shape as the entry above. Only the field name differs.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "definition_name",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the definition name sort is added.
                        continue;
                    }
                    // Maps CreatedById to the system field created_by.
                    if (orderingMemberExpression.Member.Equals(TypeCache.CreatedByIdMember))
                    {
                        // The id of the creating user sorts under created_by, without an _id
                        // suffix.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "created_by",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the created-by sort is added.
                        continue;
                    }
                    // Maps CreatedByUsername to the system field created_by_name.
                    if (orderingMemberExpression.Member.Equals(TypeCache.CreatedByUsernameMember))
                    {
                        // Same shape as the entry above. Only the field name differs.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "created_by_name",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the created-by name sort is added.
                        continue;
                    }
                    // Maps ModifiedById to the system field modified_by.
                    if (orderingMemberExpression.Member.Equals(TypeCache.ModifiedByIdMember))
                    {
                        // Like created_by, the modifier id sorts under a field without an _id
                        // suffix.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "modified_by",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the modified-by sort is added.
                        continue;
                    }
                    // Maps ModifiedByUsername to the system field modified_by_name.
                    if (orderingMemberExpression.Member.Equals(TypeCache.ModifiedByUsernameMember))
                    {
                        // Same shape as the entry above. Only the field name differs.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "modified_by_name",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the modified-by name sort is added.
                        continue;
                    }
                    // Maps CreatedOn to the system field created_on.
                    if (orderingMemberExpression.Member.Equals(TypeCache.CreatedOnMember))
                    {
                        // Same shape as the entry above. Only the field name differs.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "created_on",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the created-on sort is added.
                        continue;
                    }
                    // Maps ModifiedOn to the system field modified_on, the last supported member.
                    if (orderingMemberExpression.Member.Equals(TypeCache.ModifiedOnMember))
                    {
                        // Same shape as the entry above. Only the field name differs.
                        sortings.Add(new Sorting
                        {
                            FieldType = SortFieldType.System,
                            Field = "modified_on",
                            Order = GetOrder(ordering.OrderingDirection)
                        });
                        // Skips the throw once the modified-on sort is added.
                        continue;
                    }
                }

                // Reached by any ordering that no branch handled. Id and Identifier are in
                // TypeCache but are not sortable here. Throwing mid-loop means Query.Sorting is
                // not assigned for this clause.
                throw new NotSupportedException($"Sorting on expression '{ordering.Expression}' is not supported.");
            }

            // This overwrites any sortings set by an earlier OrderByClause in the same model.
            Query.Sorting = sortings;
        }

        /// <inheritdoc />
        protected override void VisitResultOperators(System.Collections.ObjectModel.ObservableCollection<ResultOperatorBase> resultOperators, QueryModel queryModel)
        {
            // Operators are processed in their collection order, and each one overwrites the
            // matching Query property. For example, Skip(5).Skip(3) leaves Skip at 3.
            // Skip(5).Take(10) and Take(10).Skip(5) give the same Skip and Take, because the
            // relative order is not recorded.
            foreach (ResultOperatorBase resultOperator in resultOperators)
            {
                // Skip and Take are the only result operators accepted. Count, First, Any and the
                // rest reach the NotSupportedException below.
                if (resultOperator is SkipResultOperator skipResultOperator)
                {
                    // The count must already be a non-null constant in the tree. A count that is
                    // any other expression kind is rejected here with the same exception as a null
                    // value.
                    if (!(skipResultOperator.Count is ConstantExpression constantExpression) || constantExpression.Value == null)
                    {
                        // The parameter name count is reported for both a non-constant count and a
                        // null count.
                        throw new ArgumentNullException("count");
                    }

                    // This cast unboxes the value, so it must be a boxed int. Any other numeric
                    // type throws InvalidCastException.
                    Query.Skip = (int)constantExpression.Value;
                }
                else if (resultOperator is TakeResultOperator takeResultOperator)
                {
                    // Same constant and non-null requirement as for Skip, applied to the Take
                    // count.
                    if (!(takeResultOperator.Count is ConstantExpression constantExpression) || constantExpression.Value == null)
                    {
                        // Take reports the same parameter name as Skip, so the message alone does
                        // not say which operator failed.
                        throw new ArgumentNullException("count");
                    }

                    // Unboxes to int like Skip. A later Take replaces an earlier one.
                    Query.Take = (int)constantExpression.Value;
                }
                else
                {
                    // Any operator other than Skip or Take stops the whole conversion, even if it
                    // comes after a valid Skip or Take.
                    throw new NotSupportedException($"Result-operator of type '{resultOperator.GetType().Name}' is not supported by the linq provider.");
                }
            }
        }

        /// <inheritdoc />
        public override void VisitAdditionalFromClause(AdditionalFromClause fromClause, QueryModel queryModel, int index)
        {
            // Queries over more than one source, such as a second from or a SelectMany, cannot be
            // expressed and fail when this clause is reached.
            throw new NotSupportedException($"Additional from clauses are not supported by the linq provider.");
        }

        /// <inheritdoc />
        public override void VisitGroupJoinClause(GroupJoinClause groupJoinClause, QueryModel queryModel, int index)
        {
            // Group joins are rejected the same way as plain joins.
            throw new NotSupportedException($"Join clauses are not supported by the linq provider.");
        }

        /// <inheritdoc />
        public override void VisitJoinClause(JoinClause joinClause, QueryModel queryModel, GroupJoinClause groupJoinClause)
        {
            // The base class uses this overload for the inner join of a group join. The group join
            // visit above already throws before it.
            throw new NotSupportedException($"Join clauses are not supported by the linq provider.");
        }

        /// <inheritdoc />
        public override void VisitJoinClause(JoinClause joinClause, QueryModel queryModel, int index)
        {
            // Plain join clauses in the body of the query model fail here.
            throw new NotSupportedException($"Join clauses are not supported by the linq provider.");
        }

        /// <summary>
        /// Parses the specified <see cref="SelectClause"/>'s expression and adds the needed load options to the query load configuration.
        /// </summary>
        /// <param name="expression">The expression of the select clause.</param>
        /// <param name="loadConfig">The load configuration to configure.</param>
        /// <returns>Returns a <see cref="QueryLoadConfiguration"/> with the corresponding load options. </returns>
        private QueryLoadConfiguration ParseSelectClause(Expression expression, QueryLoadConfiguration loadConfig)
        {
            // The selector is a chain of extension calls in which each call's Arguments[0] is the
            // previous call. Recursion reaches the innermost non-call expression first and then
            // applies each call from inside out. For x.WithProperties(p).WithRelations(r), the
            // property option is applied before the relation option.
            if (expression is MethodCallExpression selectCallExpression)
            {
                // Recursively parse the entire load configuration tree
                loadConfig = ParseSelectClause(selectCallExpression.Arguments[0], loadConfig);

                // Because calls are applied inside out, a later call of the same kind replaces the
                // option set by an earlier one in the chain.
                if (selectCallExpression.Method.Equals(TypeCache.WithProperties))
                {
                    // Arguments[1] must be the constant load option that the cast below reads.
                    ExpressionArgumentGuard.GuardArgNotNull(selectCallExpression, 1);

                    // The cast requires both a ConstantExpression argument and a concrete
                    // PropertyLoadOption value. Another IPropertyLoadOption implementation throws
                    // InvalidCastException.
                    PropertyLoadOption propertyLoadOption = (PropertyLoadOption)((ConstantExpression)selectCallExpression.Arguments[1]).Value;

                    // A new configuration is built from the current one with only
                    // PropertyLoadOption set, so the options applied earlier in the chain stay in
                    // place on the result.
                    loadConfig = new QueryLoadConfiguration((IQueryLoadConfiguration)loadConfig)
                    {
                        PropertyLoadOption = propertyLoadOption
                    };
                }
                else if (selectCallExpression.Method.Equals(TypeCache.WithRelations))
                {
                    // Arguments[1] must hold the relation load option that is read below.
                    ExpressionArgumentGuard.GuardArgNotNull(selectCallExpression, 1);

                    // Only the concrete RelationLoadOption type is accepted by this cast.
                    RelationLoadOption relationLoadOption = (RelationLoadOption)((ConstantExpression)selectCallExpression.Arguments[1]).Value;

                    // Only RelationLoadOption changes. The other options come from the
                    // configuration built so far.
                    loadConfig = new QueryLoadConfiguration((IQueryLoadConfiguration)loadConfig)
                    {
                        RelationLoadOption = relationLoadOption
                    };
                }
                else if (selectCallExpression.Method.Equals(TypeCache.InCultures))
                {
                    // Arguments[1] must hold the culture load option that is read below.
                    ExpressionArgumentGuard.GuardArgNotNull(selectCallExpression, 1);

                    // Only the concrete CultureLoadOption type is accepted by this cast.
                    CultureLoadOption cultureLoadOption = (CultureLoadOption)((ConstantExpression)selectCallExpression.Arguments[1]).Value;

                    // Only CultureLoadOption changes. The other options come from the
                    // configuration built so far.
                    loadConfig = new QueryLoadConfiguration((IQueryLoadConfiguration)loadConfig)
                    {
                        CultureLoadOption = cultureLoadOption
                    };
                }
                else if (selectCallExpression.Method.Equals(TypeCache.LoadConfiguration))
                {
                    // Arguments[1] must hold the whole configuration object that is read below.
                    ExpressionArgumentGuard.GuardArgNotNull(selectCallExpression, 1);

                    // This replaces everything built so far, including the Ids start value and any
                    // options from inner calls. Calls further out in the chain still apply on top
                    // of it.
                    loadConfig = (QueryLoadConfiguration)((ConstantExpression)selectCallExpression.Arguments[1]).Value;
                }
                else
                {
                    // Any other method call in the select chain, including Property or Parent,
                    // fails the whole conversion.
                    throw new NotSupportedException($"Expression '{expression}' is not supported by the linq provider.");
                }
            }

            // For a non-call expression this is the unchanged input, which ends the recursion.
            return loadConfig;
        }
    }

    /// <summary>
    /// Holds a static reference cache to several types.
    /// </summary>
    internal static class TypeCache
    {
        #region Properties

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.Property(IQueryableEntity, string)"/>
        /// </summary>
        public static readonly MethodInfo PropertyMethod = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.Property), new Type[] { typeof(IQueryableEntity), typeof(string) });

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.Property(IQueryableEntity, string, System.Globalization.CultureInfo)"/>
        /// </summary>
        public static readonly MethodInfo CulturePropertyMethod = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.Property), new Type[] { typeof(IQueryableEntity), typeof(string), typeof(System.Globalization.CultureInfo) });

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.Parent(IQueryableEntity)"/>
        /// </summary>
        public static readonly MethodInfo ParentMethod = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.Parent));

        /// <summary>
        /// Gets <see cref="QueryablePropertyValueExtensions.In(QueryablePropertyValue, IEnumerable{object})"/>
        /// </summary>
        public static readonly MethodInfo PropertyInEnumerableMethod = typeof(QueryablePropertyValueExtensions).GetMethod(nameof(QueryablePropertyValueExtensions.In), new Type[] { typeof(QueryablePropertyValue), typeof(IEnumerable<object>) });

        /// <summary>
        /// Gets <see cref="QueryablePropertyValueExtensions.In(QueryablePropertyValue, object[])"/>
        /// </summary>
        public static readonly MethodInfo PropertyInArrayMethod = typeof(QueryablePropertyValueExtensions).GetMethod(nameof(QueryablePropertyValueExtensions.In), new Type[] { typeof(QueryablePropertyValue), typeof(object[]) });

        /// <summary>
        /// Gets <see cref="QueryablePropertyValueExtensions.Contains(QueryablePropertyValue, string)"/>
        /// </summary>
        public static readonly MethodInfo ContainsMethod = typeof(QueryablePropertyValueExtensions).GetMethod(nameof(QueryablePropertyValueExtensions.Contains), new Type[] { typeof(QueryablePropertyValue), typeof(string) });

        /// <summary>
        /// Gets <see cref="QueryablePropertyValueExtensions.StartsWith(QueryablePropertyValue, string)"/>
        /// </summary>
        public static readonly MethodInfo StartsWithMethod = typeof(QueryablePropertyValueExtensions).GetMethod(nameof(QueryablePropertyValueExtensions.StartsWith), new Type[] { typeof(QueryablePropertyValue), typeof(string) });

        /// <summary>
        /// Gets <see cref="QueryablePropertyValueExtensions.EndsWith(QueryablePropertyValue, string)"/>
        /// </summary>
        public static readonly MethodInfo EndsWithMethod = typeof(QueryablePropertyValueExtensions).GetMethod(nameof(QueryablePropertyValueExtensions.EndsWith), new Type[] { typeof(QueryablePropertyValue), typeof(string) });

        #endregion

        #region Relations

        /// <summary>
        /// Gets <see cref="QueryableRelationValueExtensions.In(QueryableRelationValue, IEnumerable{long})"/>
        /// </summary>
        public static readonly MethodInfo ParentInEnumerableMethod = typeof(QueryableRelationValueExtensions).GetMethod(nameof(QueryableRelationValueExtensions.In), new Type[] { typeof(QueryableRelationValue), typeof(IEnumerable<long>) });

        /// <summary>
        /// Gets <see cref="QueryableRelationValueExtensions.In(QueryableRelationValue, long[])"/>
        /// </summary>
        public static readonly MethodInfo ParentInArrayMethod = typeof(QueryableRelationValueExtensions).GetMethod(nameof(QueryableRelationValueExtensions.In), new Type[] { typeof(QueryableRelationValue), typeof(long[]) });

        #endregion

        #region Ids

        /// <summary>
        /// Gets <see cref="IQueryableEntity.Id"/>
        /// </summary>
        public static readonly MemberInfo IdMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.Id));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.Identifier"/>
        /// </summary>
        public static readonly MemberInfo IdentifierMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.Identifier));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.DefinitionId"/>
        /// </summary>
        public static readonly MemberInfo DefinitionIdMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.DefinitionId));

        /// <summary>
        /// Gets <see cref="QueryableIdExtensions.In(QueryableId, IEnumerable{long})"/>
        /// </summary>
        public static readonly MethodInfo IdInEnumerableMethod = typeof(QueryableIdExtensions).GetMethod(nameof(QueryableIdExtensions.In), new Type[] { typeof(QueryableId), typeof(IEnumerable<long>) });

        /// <summary>
        /// Gets <see cref="QueryableIdExtensions.In(QueryableId, long[])"/>
        /// </summary>
        public static readonly MethodInfo IdInArrayMethod = typeof(QueryableIdExtensions).GetMethod(nameof(QueryableIdExtensions.In), new Type[] { typeof(QueryableId), typeof(long[]) });

        /// <summary>
        /// Gets <see cref="IQueryableEntity.DefinitionName"/>
        /// </summary>
        public static readonly MemberInfo DefinitionNameMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.DefinitionName));

        /// <summary>
        /// Gets <see cref="QueryableIdentifierExtensions.In(QueryableIdentifier, IEnumerable{string})"/>
        /// </summary>
        public static readonly MethodInfo IdentifierInEnumerableMethod = typeof(QueryableIdentifierExtensions).GetMethod(nameof(QueryableIdentifierExtensions.In), new Type[] { typeof(QueryableIdentifier), typeof(IEnumerable<string>) });

        /// <summary>
        /// Gets <see cref="QueryableIdentifierExtensions.In(QueryableIdentifier, string[])"/>
        /// </summary>
        public static readonly MethodInfo IdentifierInArrayMethod = typeof(QueryableIdentifierExtensions).GetMethod(nameof(QueryableIdentifierExtensions.In), new Type[] { typeof(QueryableIdentifier), typeof(string[]) });

        /// <summary>
        /// Gets <see cref="IQueryableEntity.CreatedById"/>
        /// </summary>
        public static readonly MemberInfo CreatedByIdMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.CreatedById));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.CreatedByUsername"/>
        /// </summary>
        public static readonly MemberInfo CreatedByUsernameMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.CreatedByUsername));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.ModifiedById"/>
        /// </summary>
        public static readonly MemberInfo ModifiedByIdMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.ModifiedById));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.ModifiedByUsername"/>
        /// </summary>
        public static readonly MemberInfo ModifiedByUsernameMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.ModifiedByUsername));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.CreatedOn"/>
        /// </summary>
        public static readonly MemberInfo CreatedOnMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.CreatedOn));

        /// <summary>
        /// Gets <see cref="IQueryableEntity.ModifiedOn"/>
        /// </summary>
        public static readonly MemberInfo ModifiedOnMember = typeof(IQueryableEntity).GetProperty(nameof(IQueryableEntity.ModifiedOn));

        #endregion

        #region LoadOptions

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.WithProperties(IQueryableEntity, IPropertyLoadOption)"/>
        /// </summary>
        public static readonly MethodInfo WithProperties = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.WithProperties), new Type[] { typeof(IQueryableEntity), typeof(IPropertyLoadOption) });

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.WithRelations(IQueryableEntity, IRelationLoadOption)"/>
        /// </summary>
        public static readonly MethodInfo WithRelations = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.WithRelations), new Type[] { typeof(IQueryableEntity), typeof(IRelationLoadOption) });

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.InCultures(IQueryableEntity, ICultureLoadOption)"/>
        /// </summary>
        public static readonly MethodInfo InCultures = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.InCultures), new Type[] { typeof(IQueryableEntity), typeof(ICultureLoadOption) });

        /// <summary>
        /// Gets <see cref="QueryableEntityExtensions.LoadConfiguration(IQueryableEntity, IQueryLoadConfiguration)"/>
        /// </summary>
        public static readonly MethodInfo LoadConfiguration = typeof(QueryableEntityExtensions).GetMethod(nameof(QueryableEntityExtensions.LoadConfiguration), new Type[] { typeof(IQueryableEntity), typeof(IQueryLoadConfiguration) });

        #endregion
    }
}
