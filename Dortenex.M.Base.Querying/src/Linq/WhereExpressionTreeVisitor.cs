/*
 * Turns a LINQ where-predicate expression tree, as parsed by re-linq, into a tree of QueryFilter
 * objects. CreateFilter visits the expression with a fresh instance. Each handled node pushes one
 * finished filter onto a private stack. Logical nodes and negation first visit their operands,
 * then pop those results and push a combined filter, so only the root filter is left at the end.
 * Comparisons and recognised method calls become typed filters, chosen by which cached member or
 * method of TypeCache the query-source side refers to. Anything not recognised ends in a
 * NotSupportedException, or in an ArgumentException for blank string patterns.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using Remotion.Linq.Clauses;
    using Remotion.Linq.Clauses.Expressions;
    using Remotion.Linq.Parsing;
    using Dortenex.M.Base.Querying.Filters;

    /// <summary>
    /// Create a queryfilter from a LINQ expression-tree.
    /// Should generate a left-crawled queryfilter-tree. will throw a <see cref="NotSupportedException"/>
    /// for unsupported operations or combinations of operations.
    /// </summary>
    public class WhereExpressionTreeVisitor : ThrowingExpressionVisitor
    {
        /// <summary>
        /// The stack is instance state, so each call uses a new visitor. Visiting the root leaves
        /// exactly one filter, which is popped and returned. Nested And/Or nodes give a
        /// left-leaning tree: a &amp;&amp; b &amp;&amp; c parses as (a &amp;&amp; b) &amp;&amp; c,
        /// so the first child is itself a composite.
        /// </summary>
        public static QueryFilter CreateFilter(Expression expression)
        {
            var visitor = new WhereExpressionTreeVisitor();
            visitor.Visit(expression);
            return visitor.FilterStack.Pop();
        }

        /// <summary>
        /// Holds the finished filters of visited subexpressions. Every handler relies on a visit of
        /// one subexpression adding exactly one entry on top, so a handler can pop right after
        /// visiting and get that subexpression's filter.
        /// </summary>
        private Stack<QueryFilter> FilterStack { get; } = new Stack<QueryFilter>();

        /// <summary>
        /// Private so that instances are only made by CreateFilter, each with an empty stack.
        /// </summary>
        private WhereExpressionTreeVisitor()
        {
        }

        /// <summary>
        /// Called by VisitBinary only for And, AndAlso, Or and OrElse. The left side is visited and
        /// popped before the right side, so the children keep source order: for a || b, Children is
        /// [a-filter, b-filter] with CombineMethod Or.
        /// </summary>
        private void HandleComposite(BinaryExpression expression)
        {
            Visit(expression.Left);
            var leftFilter = FilterStack.Pop();

            Visit(expression.Right);
            var rightFilter = FilterStack.Pop();

            var compositeFilter = new CompositeQueryFilter
            {
                Children = new[] { leftFilter, rightFilter }
            };

            // The bitwise and the short-circuit forms of each logical operator map to the same
            // combine method.
            switch (expression.NodeType)
            {
                case ExpressionType.And:
                case ExpressionType.AndAlso:
                    compositeFilter.CombineMethod = CompositeFilterOperator.And;
                    break;

                case ExpressionType.Or:
                case ExpressionType.OrElse:
                    compositeFilter.CombineMethod = CompositeFilterOperator.Or;
                    break;
            }

            FilterStack.Push(compositeFilter);
        }

        /// <summary>
        /// Maps the six comparison node types to filter operators, for example GreaterThanOrEqual
        /// to Gte. Any other node type, such as Add, throws NotSupportedException. Contains,
        /// StartsWith and EndsWith are never produced here; VisitMethodCall passes those directly.
        /// </summary>
        private static ComparisonOperator GetOperator(ExpressionType expressionType)
        {
            switch (expressionType)
            {
                case ExpressionType.Equal:
                    return ComparisonOperator.Equals;

                case ExpressionType.NotEqual:
                    return ComparisonOperator.NotEquals;

                case ExpressionType.GreaterThan:
                    return ComparisonOperator.Gt;

                case ExpressionType.GreaterThanOrEqual:
                    return ComparisonOperator.Gte;

                case ExpressionType.LessThan:
                    return ComparisonOperator.Lt;

                case ExpressionType.LessThanOrEqual:
                    return ComparisonOperator.Lte;

                default:
                    throw new NotSupportedException($"Unsupported node-type '{expressionType}'.");
            }
        }

        /// <summary>
        /// Chooses the filter data type by exact runtime type, so a subclass or another numeric
        /// type such as double is not matched and throws. For a sequence of reference-type
        /// elements, the type of the first element decides; a string array of ["a", "b"] gives
        /// String. An empty sequence would make First throw. values is dereferenced
        /// unconditionally, so a null constant fails here.
        /// </summary>
        private static FilterDataType GetPropertyDataType(object values)
        {
            var valueType = values.GetType();
            if (values is IEnumerable<object> enumerator)
            {
                valueType = enumerator.First().GetType();
            }

            if (valueType == typeof(string))
            {
                return FilterDataType.String;
            }

            if (valueType == typeof(int))
            {
                return FilterDataType.Int;
            }

            if (valueType == typeof(long))
            {
                return FilterDataType.Long;
            }

            if (valueType == typeof(float))
            {
                return FilterDataType.Float;
            }

            if (valueType == typeof(decimal))
            {
                return FilterDataType.Decimal;
            }

            if (valueType == typeof(bool))
            {
                return FilterDataType.Bool;
            }

            if (valueType == typeof(DateTimeOffset))
            {
                return FilterDataType.DateTimeOffset;
            }

            if (valueType == typeof(DateTime))
            {
                return FilterDataType.DateTime;
            }

            // The message names the runtime type of the whole value, which for a sequence is the
            // collection type and not the element type.
            throw new NotSupportedException($"Datatype '{values.GetType().Name}' cannot be used for querying.");
        }

        /// <summary>
        /// expression is the property-access call. Argument 1 is a constant holding the property
        /// name, and an optional argument 2 holds a CultureInfo constant. The guard checks argument
        /// 1 before the casts, which throw InvalidCastException if the arguments are not constants
        /// of these types.
        /// </summary>
        private QueryFilter CreatePropertyFilter(MethodCallExpression expression, ComparisonOperator @operator, object values)
        {
            ExpressionArgumentGuard.GuardArgNotNullOrEmpty(expression, 1);
            var propertyName = (string)((ConstantExpression)expression.Arguments[1]).Value;
            var propertyFilter = new PropertyQueryFilter
            {
                Property = propertyName,
                DataType = GetPropertyDataType(values),
                Operator = @operator
            };

            // A sequence goes to Values and anything else goes to Value. DataType has already been
            // computed from the first element of the same object, so both stay consistent.
            if (values is IEnumerable<object> enumerator)
            {
                propertyFilter.Values = enumerator;
            }
            else
            {
                propertyFilter.Value = values;
            }

            // A third argument means the culture-taking overload was called, and its culture is
            // copied onto the filter.
            if (expression.Arguments.Count == 3)
            {
                ExpressionArgumentGuard.GuardArgNotNull(expression, 2);
                propertyFilter.Culture = (CultureInfo)((ConstantExpression)expression.Arguments[2]).Value;
            }

            return propertyFilter;
        }

        /// <summary>
        /// Builds a relation filter for the parent-access call, whose argument 1 is the relation
        /// name. Equals returns the relation filter as is. NotEquals wraps it in a NotQueryFilter,
        /// so Parent("R") != 7 becomes Not(Relation "R", ParentId 7). Every other operator throws,
        /// but only after the filter has been filled.
        /// </summary>
        private QueryFilter CreateParentFilter(MethodCallExpression expression, ComparisonOperator @operator, object values)
        {
            ExpressionArgumentGuard.GuardArgNotNullOrEmpty(expression, 1);
            var parentName = (string)((ConstantExpression)expression.Arguments[1]).Value;
            var parentFilter = new RelationQueryFilter
            {
                Relation = parentName
            };

            // A non-sequence value is unboxed to long?, so it must be a boxed long or null; a
            // boxed int would throw InvalidCastException.
            if (values is IEnumerable<long> enumerator)
            {
                parentFilter.ParentIds = enumerator;
            }
            else
            {
                parentFilter.ParentId = (long?)values;
            }

            if (@operator == ComparisonOperator.NotEquals)
            {
                return new NotQueryFilter()
                {
                    Child = parentFilter
                };
            }

            if (@operator == ComparisonOperator.Equals)
            {
                return parentFilter;
            }

            throw new NotSupportedException($"Operator '{expression.NodeType}' is not supported for 'Parent' queries. Expression: '{expression}'.");
        }

        /// <summary>
        /// Handles every binary node that is not a logical And/Or. The nested finder picks the
        /// operand that refers to the query source, trying the left operand first. The other
        /// operand must already be a ConstantExpression, so x.A == x.B or a comparison with an
        /// unevaluated variable throws. The query-source side then decides the filter type: method
        /// calls for property or parent access, member accesses for the cached fixed members.
        /// </summary>
        private void HandleEquality(BinaryExpression expression)
        {
            var operands = new[] { expression.Left, expression.Right };
            var querySourceExpression = operands.FirstOrDefault(QuerySourceReferenceFinder.HasQuerySourceReference);
            if (querySourceExpression == null)
            {
                throw new NotSupportedException(
                    $"Unable to find querysource-reference in equality comparison. Expression: '{expression}'.");
            }

            // When both sides refer to the query source, the left side is chosen and the right
            // side is not a constant, so this check throws.
            if (!(operands.FirstOrDefault(expr => expr != querySourceExpression) is ConstantExpression constantExpression))
            {
                throw new NotSupportedException($"Operand must be constant in '{expression}'.");
            }

            if (querySourceExpression is MethodCallExpression methodCall)
            {
                // The plain and the culture-taking property method both go to
                // CreatePropertyFilter, which tells them apart by argument count.
                if (methodCall.Method.Equals(TypeCache.PropertyMethod) || methodCall.Method.Equals(TypeCache.CulturePropertyMethod))
                {
                    // GetOperator is called only once the target is recognised, so an unsupported
                    // operator on a known member throws from GetOperator with its own message.
                    var op = GetOperator(expression.NodeType);
                    var filter = CreatePropertyFilter(methodCall, op, constantExpression.Value);
                    FilterStack.Push(filter);
                    return;
                }

                if (methodCall.Method.Equals(TypeCache.ParentMethod))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = CreateParentFilter(methodCall, op, constantExpression.Value);
                    FilterStack.Push(filter);
                    return;
                }
            }
            else if (querySourceExpression is MemberExpression memberExpression)
            {
                // Each member branch unboxes the constant with a direct cast, so the constant's
                // runtime type must match exactly: long for the id members and string for
                // identifier, definition name and username. A null constant fails the long casts
                // with a NullReferenceException and passes the string casts as null.
                if (memberExpression.Member.Equals(TypeCache.IdMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new IdQueryFilter()
                    {
                        Operator = op,
                        Value = (long)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.IdentifierMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new IdentifierQueryFilter
                    {
                        Operator = op,
                        Value = (string)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.DefinitionIdMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new DefinitionQueryFilter
                    {
                        Operator = op,
                        Id = (long)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.DefinitionNameMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new DefinitionQueryFilter
                    {
                        Operator = op,
                        Name = (string)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.CreatedByIdMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new CreatedByQueryFilter
                    {
                        Operator = op,
                        Id = (long)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.CreatedByUsernameMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new CreatedByQueryFilter
                    {
                        Operator = op,
                        Username = (string)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.ModifiedByIdMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new ModifiedByQueryFilter
                    {
                        Operator = op,
                        Id = (long)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.ModifiedByUsernameMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new ModifiedByQueryFilter
                    {
                        Operator = op,
                        Username = (string)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                // Created-on and modified-on comparisons keep the DateTime unchanged; a
                // DateTimeOffset constant would fail the cast.
                if (memberExpression.Member.Equals(TypeCache.CreatedOnMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new CreatedOnQueryFilter
                    {
                        Operator = op,
                        Value = (DateTime)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }

                if (memberExpression.Member.Equals(TypeCache.ModifiedOnMember))
                {
                    var op = GetOperator(expression.NodeType);
                    var filter = new ModifiedOnQueryFilter
                    {
                        Operator = op,
                        Value = (DateTime)constantExpression.Value
                    };
                    FilterStack.Push(filter);
                    return;
                }
            }

            // Reached when the query-source side is neither a recognised method call nor a
            // recognised member, for example another method or property of the entity.
            throw new NotSupportedException($"Unsupported node-type '{expression.NodeType}' in equality-expression '{expression}'.");
        }

        /// <summary>
        /// Routes only the four logical node types to HandleComposite. Every other binary node,
        /// including arithmetic ones, goes to HandleEquality, which throws for anything it cannot
        /// map.
        /// </summary>
        protected override Expression VisitBinary(BinaryExpression expression)
        {
            var binaryNodeList = new[] {
                ExpressionType.And,
                ExpressionType.AndAlso,
                ExpressionType.Or,
                ExpressionType.OrElse };
            if (binaryNodeList.Contains(expression.NodeType))
            {
                HandleComposite(expression);
            }
            else
            {
                HandleEquality(expression);
            }

            return expression;
        }

        /// <summary>
        /// Recognises the supported methods by MethodInfo equality with cached entries. For the
        /// "in" methods, argument 0 is the target (a property call, a parent call or a member
        /// access) and argument 1 is the constant collection. The operator is always Equals. If an
        /// id or identifier "in" call targets a member that is not listed in its branch, control
        /// leaves the branch and reaches the final throw, because the later tests are else-if
        /// branches.
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression expression)
        {
            if (expression.Method.Equals(TypeCache.PropertyInArrayMethod) || expression.Method.Equals(TypeCache.PropertyInEnumerableMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                // The collection is passed whole, so CreatePropertyFilter stores it in Values and
                // takes DataType from its first element.
                var filter = CreatePropertyFilter((MethodCallExpression)expression.Arguments[0], ComparisonOperator.Equals, constantExpression.Value);
                FilterStack.Push(filter);
                return expression;
            }

            if (expression.Method.Equals(TypeCache.ParentInArrayMethod) ||
                expression.Method.Equals(TypeCache.ParentInEnumerableMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                // A long sequence becomes ParentIds of an un-negated relation filter.
                var filter = CreateParentFilter((MethodCallExpression)expression.Arguments[0], ComparisonOperator.Equals, constantExpression.Value);
                FilterStack.Push(filter);
                return expression;
            }

            if (expression.Method.Equals(TypeCache.IdInArrayMethod) || expression.Method.Equals(TypeCache.IdInEnumerableMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                // The direct cast assumes argument 0 is a member access; a different expression
                // throws InvalidCastException.
                var queryExpression = (MemberExpression)expression.Arguments[0];
                var memberInfo = queryExpression.Member;
                if (memberInfo.Equals(TypeCache.IdMember))
                {
                    var filterQuery = new IdQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Values = (IEnumerable<long>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.DefinitionIdMember))
                {
                    var filterQuery = new DefinitionQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Ids = (IEnumerable<long>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.CreatedByIdMember))
                {
                    var filterQuery = new CreatedByQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Ids = (IEnumerable<long>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.ModifiedByIdMember))
                {
                    var filterQuery = new ModifiedByQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Ids = (IEnumerable<long>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }
            }
            else if (expression.Method.Equals(TypeCache.IdentifierInArrayMethod) || expression.Method.Equals(TypeCache.IdentifierInEnumerableMethod))
            {
                // The identifier "in" methods carry string collections. Their targets are
                // definition name, the two usernames and the identifier member, each filling the
                // plural string property of its filter.
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                var queryExpression = (MemberExpression)expression.Arguments[0];
                var memberInfo = queryExpression.Member;
                if (memberInfo.Equals(TypeCache.DefinitionNameMember))
                {
                    var filterQuery = new DefinitionQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Names = (IEnumerable<string>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.CreatedByUsernameMember))
                {
                    var filterQuery = new CreatedByQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Usernames = (IEnumerable<string>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.ModifiedByUsernameMember))
                {
                    var filterQuery = new ModifiedByQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Usernames = (IEnumerable<string>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }

                if (memberInfo.Equals(TypeCache.IdentifierMember))
                {
                    var filterQuery = new IdentifierQueryFilter
                    {
                        Operator = ComparisonOperator.Equals,
                        Values = (IEnumerable<string>)constantExpression.Value
                    };
                    FilterStack.Push(filterQuery);
                    return expression;
                }
            }
            else if (expression.Method.Equals(TypeCache.ContainsMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                // The value is read with as string, so a non-string constant also counts as blank
                // and throws ArgumentException, the same as null or whitespace.
                if (string.IsNullOrWhiteSpace(constantExpression.Value as string))
                {
                    throw new ArgumentException($"'Contains' cannot be used with a null or whitespace string.");
                }

                // Contains, StartsWith and EndsWith share this shape: a property-access call as
                // argument 0 and a text constant as argument 1. Only the operator passed to
                // CreatePropertyFilter differs, and DataType comes out as String.
                var filter = CreatePropertyFilter((MethodCallExpression)expression.Arguments[0], ComparisonOperator.Contains, constantExpression.Value);
                FilterStack.Push(filter);
                return expression;
            }
            else if (expression.Method.Equals(TypeCache.StartsWithMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                if (string.IsNullOrWhiteSpace(constantExpression.Value as string))
                {
                    throw new ArgumentException($"'StartsWith' cannot be used with a null or whitespace string.");
                }

                var filter = CreatePropertyFilter((MethodCallExpression)expression.Arguments[0], ComparisonOperator.StartsWith, constantExpression.Value);
                FilterStack.Push(filter);
                return expression;
            }
            else if (expression.Method.Equals(TypeCache.EndsWithMethod))
            {
                ExpressionArgumentGuard.GuardArgNotNullOrEmptyCollection(expression, 1);
                var constantExpression = (ConstantExpression)expression.Arguments[1];
                if (string.IsNullOrWhiteSpace(constantExpression.Value as string))
                {
                    throw new ArgumentException($"'EndsWith' cannot be used with a null or whitespace string.");
                }

                var filter = CreatePropertyFilter((MethodCallExpression)expression.Arguments[0], ComparisonOperator.EndsWith, constantExpression.Value);
                FilterStack.Push(filter);
                return expression;
            }

            // Any other method call ends here as a NotSupportedException built by the override
            // below.
            throw CreateUnhandledItemException(expression, nameof(VisitMethodCall));
        }

        /// <summary>
        /// Not visits its operand, pops the operand's filter and pushes it wrapped in a
        /// NotQueryFilter. A Convert to bool is rewritten as operand == true and visited, so
        /// HandleEquality treats it as a comparison with the constant true; for a property call
        /// this gives an Equals filter with Bool data type. The rewritten node is only visited, and
        /// the original expression is still returned. Every other unary node throws.
        /// </summary>
        protected override Expression VisitUnary(UnaryExpression expression)
        {
            if (expression.NodeType == ExpressionType.Not)
            {
                Visit(expression.Operand);
                var filter = FilterStack.Pop();
                FilterStack.Push(new NotQueryFilter()
                {
                    Child = filter
                });
            }
            else if (expression.NodeType == ExpressionType.Convert && expression.Type == typeof(bool))
            {
                var binary = Expression.Equal(expression.Operand, Expression.Constant(true));
                Visit(binary);
            }
            else
            {
                throw CreateUnhandledItemException(expression, nameof(VisitUnary));
            }

            return expression;
        }

        /// <summary>
        /// Every unhandled node becomes a NotSupportedException that shows the node and its static
        /// type.
        /// </summary>
        protected override Exception CreateUnhandledItemException<T>(T unhandledItem, string visitMethod)
        {
            return new NotSupportedException(
                $"The expression '{unhandledItem}' (type: {typeof(T)}) is not supported by this LINQ provider.");
        }

        /// <summary>
        /// Decides whether an operand refers to the query source. It walks the whole subtree, so
        /// x.Property("Name") counts because the query source appears as an argument of the call. A
        /// new instance per call keeps Found from carrying over.
        /// </summary>
        private class QuerySourceReferenceFinder : RelinqExpressionVisitor
        {
            public static bool HasQuerySourceReference(Expression expression)
            {
                var visitor = new QuerySourceReferenceFinder();
                visitor.Visit(expression);
                return visitor.Found;
            }

            private bool Found { get; set; }

            protected override Expression VisitQuerySourceReference(QuerySourceReferenceExpression expression)
            {
                Found = true;
                // Calling the base method keeps the walk going and returns the node unchanged.
                return base.VisitQuerySourceReference(expression);
            }
        }
    }
}
