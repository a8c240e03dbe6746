namespace Dortenex.M.Base.Querying.Linq
{
    /// <summary>
    /// INTERNAL API. Base interface for all queryable types.
    /// </summary>
    public interface IQueryableEntity
    {
        /// <summary>
        /// Gets the id of the queryable entity.
        /// </summary>
        QueryableId Id { get; }

        /// <summary>
        /// Gets the identifier of the queryable entity.
        /// </summary>
        QueryableIdentifier Identifier { get; }

        /// <summary>
        /// Gets the definition id.
        /// </summary>
        QueryableId DefinitionId { get; }

        /// <summary>
        /// Gets the definition name.
        /// </summary>
        QueryableIdentifier DefinitionName { get; }

        /// <summary>
        /// Gets the created by id.
        /// </summary>
        QueryableId CreatedById { get; }

        /// <summary>
        /// Gets the created by username.
        /// </summary>
        QueryableIdentifier CreatedByUsername { get; }

        /// <summary>
        /// Gets the modified by id.
        /// </summary>
        QueryableId ModifiedById { get; }

        /// <summary>
        /// Gets the modified by username.
        /// </summary>
        QueryableIdentifier ModifiedByUsername { get; }

        /// <summary>
        /// Gets the date when the entity was created.
        /// </summary>
        QueryableDateTime CreatedOn { get; }

        /// <summary>
        /// Gets the date when the entity was last modified.
        /// </summary>
        QueryableDateTime ModifiedOn { get; }
    }
}
