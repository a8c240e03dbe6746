namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A binary operator.
    /// </summary>
    public enum ConditionalValidationOperator
    {
        /// <summary>
        /// The "any" operator.
        /// </summary>
        Any,
        /// <summary>
        /// The "none" operator.
        /// </summary>
        None,
        /// <summary>
        /// The "all" operator.
        /// </summary>
        All
    }
}
