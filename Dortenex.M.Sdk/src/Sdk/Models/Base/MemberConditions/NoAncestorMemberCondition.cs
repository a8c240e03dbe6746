namespace Dortenex.M.Sdk.Models.Base.MemberConditions
{
    /// <summary>
    /// Represents a constraint where the object has no ancestors.
    /// </summary>
    /// <seealso cref="MemberConditionBase" />
    public class NoAncestorMemberCondition : MemberConditionBase
    {
        /// <summary>
        /// Gets or sets the definition identifier.
        /// </summary>
        /// <value>The definition identifier.</value>
        public long DefinitionId { get; set; }
    }
}
