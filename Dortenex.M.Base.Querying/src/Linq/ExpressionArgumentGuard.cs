/*
 * Extension checks on one argument of a method-call expression: each reads the argument as a
 * ConstantExpression, takes its value and passes it, with the called method's parameter name, to
 * the matching Guard check.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Reflection;
    using Framework.Utilities;

    [DebuggerStepThrough]
    internal static class ExpressionArgumentGuard
    {
        public static void GuardArgNotNull(this MethodCallExpression expression, int position)
        {
            // The name is fetched before the argument is indexed, so a position past the method's
            // parameters throws InvalidOperationException, and a non-constant argument throws
            // InvalidCastException.
            Guard.NotNull(GetArgumentName(expression, position), ((ConstantExpression)expression.Arguments[position]).Value);
        }

        public static void GuardArgNotNullOrEmpty(this MethodCallExpression expression, int position)
        {
            // A non-string constant becomes null through as.
            Guard.NotNullOrEmpty(GetArgumentName(expression, position), ((ConstantExpression)expression.Arguments[position]).Value as string);
        }

        public static void GuardArgNotNullOrEmptyCollection(this MethodCallExpression expression, int position)
        {
            // Here the cast is direct, so a non-enumerable value throws.
            Guard.NotNullOrEmptyCollection(GetArgumentName(expression, position), (IEnumerable)((ConstantExpression)expression.Arguments[position]).Value);
        }

        private static string GetArgumentName(MethodCallExpression expression, int position)
        {
            ParameterInfo[] parameterInfos = expression.Method.GetParameters();

            if (parameterInfos.Length == 0 || position >= parameterInfos.Length)
                throw new System.InvalidOperationException($"Expression '{expression}' does not have an argument on position {position}.");

            return parameterInfos[position].Name;
        }
    }
}
