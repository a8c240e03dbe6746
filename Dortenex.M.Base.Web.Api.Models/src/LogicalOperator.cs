namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Logical operator enum.
    /// </summary>
    public enum LogicalOperator
    {
        /// <summary>
        /// The and.
        /// </summary>
        And,

        /// <summary>
        /// The or
        /// </summary>
        Or,

        /// <summary>
        /// And not.
        /// Everything that is true in the first but false in the second
        /// </summary>
        AndNot
    }
}
