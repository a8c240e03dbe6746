namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a child relation.
    /// </summary>
    public interface IChildRelation : IRelation
    {
        /// <summary>
        /// Specifies whether the child inherits security from the parent.
        /// </summary>
        bool InheritsSecurity { get; set; }
    }
}
