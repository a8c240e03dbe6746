using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Dortenex.M.Framework.Utilities
{
    /// <summary>
    /// A static class containing extension methods for the <see cref="System.Linq.Expressions.Expression{TDelegate}"/> type.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Returns the <see cref="System.Reflection.PropertyInfo"/> selected by <paramref name="expr"/>.
        /// </summary>
        /// <typeparam name="TClass">The type cntaining the property.</typeparam>
        /// <typeparam name="TProp">The type of the property.</typeparam>
        /// <param name="expr">The expression selecting a property.</param>
        /// <returns>
        /// A <see cref="System.Reflection.PropertyInfo"/> object representing the selected property by <paramref name="expr"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Argument <b>expr</b> is null.</exception>
        /// <exception cref="System.ArgumentException">The property selected by the expression is not accepted.</exception>
        /// <example>
        /// <code>
        /// Expression&lt;Func&lt;Person,Int32&gt;&gt; expr1 = p => p.Age;
        /// Expression&lt;Func&lt;Person,Int32?&gt;&gt; expr2 = p => p.Age;
        /// 
        /// // both calls to GetPropertyInfo returns the PropertyInfo instance for the specified property.
        /// var prop1 = expr1.GetPropertyInfo();
        /// var prop2 = expr2.GetPropertyInfo();
        /// </code>
        /// </example>
        public static PropertyInfo GetPropertyInfo<TClass, TProp>(this Expression<Func<TClass, TProp>> expr)
        {
            Guard.NotNull(nameof(expr), expr);

            // A property of a value type selected into a nullable or boxed result type is wrapped
            // in a Convert node, so the conversion is removed to reach the member access.
            var body = expr.Body.NodeType == ExpressionType.Convert
                ? ((UnaryExpression) expr.Body).Operand as MemberExpression
                : expr.Body as MemberExpression;

            // Method calls, constants and nested conversions other than a single Convert are not
            // member accesses and are rejected here.
            if (body == null) throw new ArgumentException("The specified expression does not select a valid property.", nameof(expr));
            // A member access to a field, rather than a property, is rejected as well.
            if (!(body.Member is PropertyInfo prop)) throw new ArgumentException("The specified expression does not select a valid property.", nameof(expr));

            return prop;
        }
    }
}
