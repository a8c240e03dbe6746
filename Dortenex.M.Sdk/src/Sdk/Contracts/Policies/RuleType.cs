namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents the rule types.
    /// </summary>
    public enum RuleType
    {
        /// <summary>
        /// Represents a regular rule.
        /// </summary>
        Regular,

        /// <summary>
        /// Represents a built in rule.
        /// </summary>
        BuiltIn
    }
}
