/*
 * Translates a re-linq QueryModel into a single Query object by visiting its clauses and writing
 * each result into the visitor's private Query. GetQuery creates a fresh visitor for each model,
 * so that Query is the only state the visit methods share, and it is never reused between models.
 * Where clauses become filters through WhereExpressionTreeVisitor and are AND-combined. The select
 * clause becomes a load configuration built from chained option calls, orderings become Sorting
 * entries, and Skip and Take set paging values. Joins, extra from clauses and other result
 * operators raise NotSupportedException during the visit, and method and member matching relies on
 * the reflection handles held by TypeCache.
 */
using Remotion.Linq;
using Remotion.Linq.Clauses;
using Remotion.Linq.Clauses.ResultOperators;
using Remotion.Linq.Clauses.StreamedData;
using Remotion.Linq.Parsing;
using Dortenex.M.Base.Querying.Filters;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Dortenex.M.Base.Querying.Linq
{
    public class QueryModelVisitor : QueryModelVisitorBase
    {
        #region Public Methods

        /// <summary>
        /// This is the only way to run the visitor, because the constructor is private.
        /// VisitQueryModel drives the base class through the clauses, and the filled Query is read
        /// back afterwards.
        /// </summary>
        public static Query GetQuery(QueryModel queryModel)
        {
            var visitor = new QueryModelVisitor();

            visitor.VisitQueryModel(queryModel);

            return visitor.Query;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Called once per where clause. A second clause wraps the existing filter rather than
        /// replacing it, so three clauses f1, f2 and f3 give And(And(f1, f2), f3).
        /// </summary>
        public override void VisitWhereClause(WhereClause whereClause, QueryModel queryModel, int index)
        {
            var filter = WhereExpressionTreeVisitor.CreateFilter(whereClause.Predicate);

            if (Query.Filter == null)
            {
                Query.Filter = filter;
            }
            else
            {
                // Children keeps the earlier filter first, so clause order is preserved in the
                // tree.
                Query.Filter = new CompositeQueryFilter()
                {
                    Children = new[] { Query.Filter, filter },
                    CombineMethod = CompositeFilterOperator.And
                };
            }
        }

        /// <summary>
        /// The selector is read only for option calls. Starting from QueryLoadConfiguration.Ids
        /// means a plain projection with no option calls leaves that value in place.
        /// </summary>
        public override void VisitSelectClause(SelectClause selectClause, QueryModel queryModel)
        {
            var loadConfig = new QueryLoadConfiguration(QueryLoadConfiguration.Ids);

            loadConfig = ParseSelectClause(selectClause.Selector, loadConfig);

            Query.LoadConfiguration = loadConfig;
        }

        /// <summary>
        /// Each ordering must have one of the recognized shapes, Property(name), Property(name,
        /// culture) or a known system member, and is mapped in order to a Sorting. The first
        /// unrecognized ordering aborts the whole method. The list is assigned only at the end, so
        /// a later order-by clause visited through this method replaces the sortings of an earlier
        /// one.
        /// </summary>
        protected override void VisitOrderings(ObservableCollection<Ordering> orderings, QueryModel queryModel, OrderByClause orderByClause)
        {
            QuerySortOrder GetOrder(OrderingDirection direction)
            {
                return direction == OrderingDirection.Asc ? QuerySortOrder.Asc : QuerySortOrder.Desc;
            }

            var sortings = new List<Sorting>();

            foreach (var ordering in orderings)
            {
                // Property is an extension method, so the call is static and Arguments[0] is the
                // entity. The field name sits in Arguments[1] and must be a constant, as the cast
                // below reads it.
                var propertyMethodCall = ordering.Expression as MethodCallExpression;
                // Method.Equals compares against the exact two-parameter overload cached in
                // TypeCache. The culture overload of the same name therefore does not match here
                // and falls through to the next check.
                if (propertyMethodCall != null && propertyMethodCall.Method.Equals(TypeCache.PropertyMethod))
                {
                    ExpressionArgumentGuard.GuardArgNotNullOrEmpty(propertyMethodCall, 1);

                    sortings.Add(new Sorting
                    {
                        FieldType = SortFieldType.Property,
                        Field = (string)((ConstantExpression)propertyMethodCall.Arguments[1]).Value,
                        Order = GetOrder(ordering.OrderingDirection)
                    });

                    continue;
                }

                // Here Arguments[2] holds the CultureInfo constant, and only its Name is kept on
                // the sorting.
                if (propertyMethodCall != null && propertyMethodCall.Method.Equals(TypeCache.CulturePropertyMethod))
                {
                    ExpressionArgumentGuard.GuardArgNotNullOrEmpty(propertyMethodCall, 1);
                    // The cached overload takes a CultureInfo, so the sorting gets its name.
                    ExpressionArgumentGuard.GuardArgNotNull(propertyMethodCall, 2);

                    sortings.Add(new Sorting
                    {
                        FieldType = SortFieldType.Property,
                        Field = (string)((ConstantExpression)propertyMethodCall.Arguments[1]).Value,
                        Culture = ((System.Globalization.CultureInfo)((ConstantExpression)propertyMethodCall.Arguments[2]).Value).Name,
                        Order = GetOrder(ordering.OrderingDirection)
                    });

                    continue;
                }

                // Each known entity member maps to a fixed system field name. A member not in this
                // list, or any other expression shape, falls through to the exception below.
                var sortingMemberExpression = ordering.Expression as MemberExpression;
                if (sortingMemberExpression != null)
                {
                    if (sortingMemberExpression.Member.Equals(TypeCache.DefinitionIdMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "definition_id", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.DefinitionNameMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "definition_name", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.CreatedByIdMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "created_by", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.CreatedByUsernameMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "created_by_name", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.ModifiedByIdMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "modified_by", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.ModifiedByUsernameMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "modified_by_name", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.CreatedOnMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "created_on", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }

                    if (sortingMemberExpression.Member.Equals(TypeCache.ModifiedOnMember))
                    {
                        sortings.Add(new Sorting { FieldType = SortFieldType.System, Field = "modified_on", Order = GetOrder(ordering.OrderingDirection) });

                        continue;
                    }
                }

                // NOTE: Do not localize the exception messages. They are for debugging ONLY.

                throw new NotSupportedException($"Sorting on expression '{ordering.Expression}' is not supported.");
            }

            Query.Sorting = sortings;
        }

        /// <summary>
        /// Only Skip and Take are accepted, and each must carry a non-null constant count. If the
        /// same operator appears twice, the later one overwrites the earlier value, and the
        /// relative order of Skip and Take is not recorded on the Query.
        /// </summary>
        protected override void VisitResultOperators(ObservableCollection<ResultOperatorBase> resultOperators, QueryModel queryModel)
        {
            foreach (var result in resultOperators)
            {
                var skipResultOperator = result as SkipResultOperator;
                if (skipResultOperator != null)
                {
                    // A count that is not a ConstantExpression, or a constant holding null, is
                    // reported as an ArgumentNullException for the count parameter.
                    var skip = skipResultOperator.Count as ConstantExpression;
                    if (skip == null || skip.Value == null)
                    {
                        throw new ArgumentNullException("count");
                    }

                    // Unboxing to int requires the constant to hold a boxed int.
                    Query.Skip = (int)skip.Value;

                    continue;
                }

                var takeResultOperator = result as TakeResultOperator;
                if (takeResultOperator != null)
                {
                    var take = takeResultOperator.Count as ConstantExpression;
                    if (take == null || take.Value == null)
                    {
                        throw new ArgumentNullException("count");
                    }

                    Query.Take = (int)take.Value;

                    continue;
                }

                // NOTE: Do not localize the exception messages. They are for debugging ONLY.

                throw new NotSupportedException($"Result-operator of type '{result.GetType().Name}' is not supported by the linq provider.");
            }
        }

        /// <summary>
        /// A second from clause is rejected while the model is being visited, before any Query is
        /// returned.
        /// </summary>
        public override void VisitAdditionalFromClause(AdditionalFromClause fromClause, QueryModel queryModel, int index)
        {
            // NOTE: Do not localize the exception messages. They are for debugging ONLY.

            throw new NotSupportedException("Additional from clauses are not supported by the linq provider.");
        }

        /// <summary>
        /// Group joins are rejected in the same way, and so are both join variants below.
        /// </summary>
        public override void VisitGroupJoinClause(GroupJoinClause groupJoinClause, QueryModel queryModel, int index)
        {
            // NOTE: Do not localize the exception messages. They are for debugging ONLY.

            throw new NotSupportedException("Join clauses are not supported by the linq provider.");
        }

        public override void VisitJoinClause(JoinClause joinClause, QueryModel queryModel, GroupJoinClause groupJoinClause)
        {
            // NOTE: Do not localize the exception messages. They are for debugging ONLY.

            throw new NotSupportedException("Join clauses are not supported by the linq provider.");
        }

        public override void VisitJoinClause(JoinClause joinClause, QueryModel queryModel, int index)
        {
            // NOTE: Do not localize the exception messages. They are for debugging ONLY.

            throw new NotSupportedException("Join clauses are not supported by the linq provider.");
        }

        #endregion Protected Methods

        #region Private Members

        /// <summary>
        /// Initialized per instance. Every visit method writes into this object, and GetQuery
        /// returns it after the visit.
        /// </summary>
        private Query Query { get; set; } = new Query();

        #endregion Private Members

        #region Private Constructor

        private QueryModelVisitor()
        { }

        #endregion Private Constructor

        #region Private Methods

        /// <summary>
        /// Walks a chain of option calls such as e.WithProperties(p).InCultures(c). The outer
        /// InCultures call recurses into WithProperties, which recurses into e; because e is not a
        /// method call, it returns the Ids start value unchanged. WithProperties and then
        /// InCultures are applied on the way back out. Any other method call in the chain throws.
        /// </summary>
        private QueryLoadConfiguration ParseSelectClause(Expression expression, QueryLoadConfiguration loadConfig)
        {
            if (expression is MethodCallExpression outermostMethodCall)
            {
                // The inner calls are parsed first, so the load configuration is built from the inside out
                loadConfig = ParseSelectClause(outermostMethodCall.Arguments[0], loadConfig);

                // Check all the option methods that need parsing
                if (outermostMethodCall.Method.Equals(TypeCache.WithProperties))
                {
                    // Arguments[1] is the option argument that follows the entity receiver, and it
                    // must be a constant for the cast below.
                    ExpressionArgumentGuard.GuardArgNotNull(outermostMethodCall, 1);

                    var propertyLoadOption = (PropertyLoadOption)((ConstantExpression)outermostMethodCall.Arguments[1]).Value;

                    loadConfig = new QueryLoadConfiguration(loadConfig)
                    {
                        PropertyLoadOption = propertyLoadOption
                    };
                }
                else if (outermostMethodCall.Method.Equals(TypeCache.WithRelations))
                {
                    ExpressionArgumentGuard.GuardArgNotNull(outermostMethodCall, 1);

                    var relationLoadOption = (RelationLoadOption)((ConstantExpression)outermostMethodCall.Arguments[1]).Value;

                    loadConfig = new QueryLoadConfiguration(loadConfig)
                    {
                        RelationLoadOption = relationLoadOption
                    };
                }
                else if (outermostMethodCall.Method.Equals(TypeCache.InCultures))
                {
                    ExpressionArgumentGuard.GuardArgNotNull(outermostMethodCall, 1);

                    var cultureLoadOption = (CultureLoadOption)((ConstantExpression)outermostMethodCall.Arguments[1]).Value;

                    loadConfig = new QueryLoadConfiguration(loadConfig)
                    {
                        CultureLoadOption = cultureLoadOption
                    };
                }
                else if (outermostMethodCall.Method.Equals(TypeCache.LoadConfiguration))
                {
                    ExpressionArgumentGuard.GuardArgNotNull(outermostMethodCall, 1);

                    // Unlike the other options, this replaces the configuration built so far.
                    // Options chained before LoadConfiguration are dropped, while options chained
                    // after it still apply on top.
                    loadConfig = (QueryLoadConfiguration)((ConstantExpression)outermostMethodCall.Arguments[1]).Value;
                }
                else
                {
                    // NOTE: Do not localize the exception messages. They are for debugging ONLY.

                    throw new NotSupportedException($"Expression '{expression}' is not supported by the linq provider.");
                }
            }

            return loadConfig;
        }

        #endregion Private methods
    }
}
