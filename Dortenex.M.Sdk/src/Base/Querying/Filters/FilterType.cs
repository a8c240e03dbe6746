namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents the different types of filters.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Represents a composite filter.
        /// </summary>
        Composite,

        /// <summary>
        /// Represents a NOT filter.
        /// </summary>
        Not,

        /// <summary>
        /// Represents a property filter.
        /// </summary>
        Property,

        /// <summary>
        /// Represents a relation filter.
        /// </summary>
        Relation,

        /// <summary>
        /// Represents a created by filter.
        /// </summary>
        CreatedBy,

        /// <summary>
        /// Represents a modified by filter.
        /// </summary>
        ModifiedBy,

        /// <summary>
        /// Represents a secured ancestors filter.
        /// </summary>
        SecuredAncestors,

        /// <summary>
        /// Represents an id filter.
        /// </summary>
        Id,

        /// <summary>
        /// Represents an identifier filter.
        /// </summary>
        Identifier,

        /// <summary>
        /// Represents a definition filter.
        /// </summary>
        Definition,

        /// <summary>
        /// Represents a modules filter.
        /// </summary>
        Modules,

        /// <summary>
        /// Represents a created on filter.
        /// </summary>
        CreatedOn,

        /// <summary>
        /// Represents a modified on filter.
        /// </summary>
        ModifiedOn
    }
}
