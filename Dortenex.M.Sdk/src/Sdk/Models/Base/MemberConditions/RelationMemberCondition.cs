namespace Dortenex.M.Sdk.Models.Base.MemberConditions
{
    /// <summary>
    /// Represents a constraint where the object should have a relation to the object identified by the <see cref="EntityId"/> property.
    /// </summary>
    /// <seealso cref="MemberConditionBase" />
    public class RelationMemberCondition : MemberConditionBase
    {
        /// <summary>
        /// Gets or sets the entity identifier.
        /// </summary>
        /// <value>The entity identifier.</value>
        public long EntityId { get; set; }
    }
}
