/*
 * Holds LogicalOperator (And, Or, AndNot) and internal ConditionalValidationOperator (Any, None,
 * All).
 */
namespace Dortenex.M.Sdk.Resources.Base
{
    public enum LogicalOperator
    {
        And,
        Or,
        AndNot
    }

    internal enum ConditionalValidationOperator
    {
        Any,
        None,
        All
    }
}
