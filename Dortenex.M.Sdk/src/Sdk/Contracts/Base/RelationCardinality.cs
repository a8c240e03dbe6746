namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the possible cardinalities of a relation.
    /// </summary>
    public enum RelationCardinality
    {
        /// <summary>
        /// Represents a one to many relation cardinality.
        /// </summary>
        OneToMany,

        /// <summary>
        /// Represents a many to many relation cardinality.
        /// </summary>
        ManyToMany,

        /// <summary>
        /// Represents a one to one relation cardinality.
        /// </summary>
        OneToOne
    }
}
