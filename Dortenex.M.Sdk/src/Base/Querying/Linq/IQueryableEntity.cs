namespace Dortenex.M.Base.Querying.Linq
{
    /// <summary>
    /// Represents a filtered query that will be executed against the Media API.
    /// </summary>
    public interface IQueryableEntity
    {
        /// <summary>
        /// Gets <see cref="QueryableId"/> object which enables filtering on the id.
        /// </summary>
        QueryableId Id { get; }

        /// <summary>
        /// Gets <see cref="QueryableIdentifier"/> object which enables filtering on the identifier.
        /// </summary>
        QueryableIdentifier Identifier { get; }

        /// <summary>
        /// Gets <see cref="QueryableId"/> object which enables filtering on the definition id.
        /// </summary>
        QueryableId DefinitionId { get; }

        /// <summary>
        /// Gets <see cref="QueryableIdentifier"/> object which enables filtering on the definition name.
        /// </summary>
        QueryableIdentifier DefinitionName { get; }

        /// <summary>
        /// Gets <see cref="QueryableId"/> object which enables filtering on the created by id.
        /// </summary>
        QueryableId CreatedById { get; }

        /// <summary>
        /// Gets <see cref="QueryableIdentifier"/> object which enables filtering on the created by username.
        /// </summary>
        QueryableIdentifier CreatedByUsername { get; }

        /// <summary>
        /// Gets <see cref="QueryableId"/> object which enables filtering on the modified by id.
        /// </summary>
        QueryableId ModifiedById { get; }

        /// <summary>
        /// Gets <see cref="QueryableIdentifier"/> object which enables filtering on the modified by username.
        /// </summary>
        QueryableIdentifier ModifiedByUsername { get; }

        /// <summary>
        /// Gets <see cref="QueryableDateTime"/> object which enables filtering on the created dateTime.
        /// </summary>
        QueryableDateTime CreatedOn { get; }

        /// <summary>
        /// Gets <see cref="QueryableDateTime"/> object which enables filtering on the modified dateTime.
        /// </summary>
        QueryableDateTime ModifiedOn { get; }
    }
}
