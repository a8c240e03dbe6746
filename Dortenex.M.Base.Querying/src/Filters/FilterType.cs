namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// The valid filter types.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Composite filter type.
        /// </summary>
        Composite,

        /// <summary>
        /// The not filter type.
        /// </summary>
        Not,

        /// <summary>
        /// The property filter type.
        /// </summary>
        Property,

        /// <summary>
        /// The relation filter type.
        /// </summary>
        Relation,

        /// <summary>
        /// The created by filter type.
        /// </summary>
        CreatedBy,

        /// <summary>
        /// The modified by filter type.
        /// </summary>
        ModifiedBy,

        /// <summary>
        /// The secured ancestors filter type.
        /// </summary>
        SecuredAncestors,

        /// <summary>
        /// The id filter type.
        /// </summary>
        Id,

        /// <summary>
        /// The identifier filter type.
        /// </summary>
        Identifier,

        /// <summary>
        /// The definition filter type.
        /// </summary>
        Definition,

        /// <summary>
        /// The modules filter type.
        /// </summary>
        Modules,

        /// <summary>
        /// The created on filter type.
        /// </summary>
        CreatedOn,

        /// <summary>
        /// The modified on filter type.
        /// </summary>
        ModifiedOn
    }
}
