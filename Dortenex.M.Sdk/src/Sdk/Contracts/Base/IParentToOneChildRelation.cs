namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a parent to one child relation.
    /// </summary>
    public interface IParentToOneChildRelation : IParentRelation, IToOneRelation
    {
        /// <summary>
        /// Gets or sets the identifier of the child entity that belongs to a parent entity within this relation.
        /// </summary>
        long? Child { get; set; }
    }
}
