namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Describes a condition for an entity by last modified by test
    /// </summary>
    public class ModifiedByQueryFilter : UserQueryFilter
    {
        /// <inheritdoc />
        public override FilterType Type => FilterType.ModifiedBy;

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // Double dispatch to the modified-by overload; user fields come from the base type.
            visitor.Visit(this);
        }
    }
}
