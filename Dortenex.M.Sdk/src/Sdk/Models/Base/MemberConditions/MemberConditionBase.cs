using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base.MemberConditions
{
    /// <summary>
    /// Base class for all types of member constraints.
    /// </summary>
    public class MemberConditionBase : IMemberCondition
    {
        /// <summary>
        /// Gets or sets the name of the member the constraint is about.
        /// </summary>
        /// <value>The member name.</value>
        public string MemberName { get; set; }
    }
}
