namespace Dortenex.M.Sdk.Models.Base.MemberConditions
{
    /// <summary>
    /// Represents a constraint where the specified member should be the value of the constraint.
    /// </summary>
    /// <seealso cref="MemberConditionBase" />
    public class BoolMemberCondition : MemberConditionBase
    {
        /// <summary>
        /// Gets or sets the value the constraint made about the specified member.
        /// </summary>
        /// <value>The value.</value>
        public bool Value { get; set; }
    }
}
