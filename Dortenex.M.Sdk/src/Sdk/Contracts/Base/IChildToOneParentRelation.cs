namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a child to one parent relation.
    /// </summary>
    public interface IChildToOneParentRelation : IChildRelation, IToOneRelation
    {
        /// <summary>
        /// Gets or sets the identifier of the parent entity that belongs to a child entity within this relation.
        /// </summary>
        long? Parent { get; set; }
    }
}
