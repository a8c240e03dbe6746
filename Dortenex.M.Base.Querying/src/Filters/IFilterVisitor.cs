using System.Threading.Tasks;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// One member per concrete filter type, so adding a filter type means adding a member here and
    /// a case in QueryFilterConverter. Property filters are the one asynchronous visit: VisitAsync
    /// returns a Task, while every other filter type has a synchronous Visit.
    /// </summary>
    public interface IFilterVisitor
    {
        /// <summary>
        /// Visits a relation filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(RelationQueryFilter filter);

        /// <summary>
        /// Visits a property filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        Task VisitAsync(PropertyQueryFilter filter);

        /// <summary>
        /// Visits a composite filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(CompositeQueryFilter filter);

        /// <summary>
        /// Visits a not filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(NotQueryFilter filter);

        /// <summary>
        /// Visits a created by filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(CreatedByQueryFilter filter);

        /// <summary>
        /// Visits a modified by filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(ModifiedByQueryFilter filter);

        /// <summary>
        /// Visits a secured ancestors filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(SecuredAncestorsQueryFilter filter);

        /// <summary>
        /// Visits an id filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(IdQueryFilter filter);

        /// <summary>
        /// Visits an identifier filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(IdentifierQueryFilter filter);

        /// <summary>
        /// Visits a definition filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(DefinitionQueryFilter filter);

        /// <summary>
        /// Visits a created on filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(CreatedOnQueryFilter filter);

        /// <summary>
        /// Visits a modified on filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(ModifiedOnQueryFilter filter);

        /// <summary>
        /// Visits a modules filter.
        /// </summary>
        /// <param name="filter">The filter to visit.</param>
        void Visit(ModulesQueryFilter filter);
    }
}
