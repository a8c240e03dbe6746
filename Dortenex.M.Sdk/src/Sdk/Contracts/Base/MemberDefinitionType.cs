namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the available member definition types.
    /// </summary>
    public enum MemberDefinitionType
    {
        /// <summary>
        /// Represents a property.
        /// </summary>
        Property,

        /// <summary>
        /// Represents a relation.
        /// </summary>
        Relation
    }
}
