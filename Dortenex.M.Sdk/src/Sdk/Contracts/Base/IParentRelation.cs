namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a parent relation.
    /// </summary>
    public interface IParentRelation : IRelation
    {
    }
}
