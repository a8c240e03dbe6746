namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Describes a condition for an entity by created by test
    /// </summary>
    public class CreatedByQueryFilter : UserQueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.CreatedBy;

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch to the created-by overload; id, ids, username and usernames come
            // from the user filter base type.
            visitor.Visit(this);
        }
    }
}
