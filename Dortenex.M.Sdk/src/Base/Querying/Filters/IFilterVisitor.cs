using System.Threading.Tasks;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents a constract for visiting <see cref="QueryBase"/> implementations.
    /// </summary>
    public interface IFilterVisitor
    {
        /// <summary>
        /// Visits a <see cref="RelationQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(RelationQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="PropertyQueryFilter"/> and retrieves the propertytype.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        Task VisitAsync(PropertyQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="CompositeQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(CompositeQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="NotQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(NotQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="CreatedByQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(CreatedByQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="ModifiedByQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(ModifiedByQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="SecuredAncestorsQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(SecuredAncestorsQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="IdQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(IdQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="IdentifierQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(IdentifierQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="DefinitionQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(DefinitionQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="CreatedOnQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(CreatedOnQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="ModifiedOnQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(ModifiedOnQueryFilter filter);

        /// <summary>
        /// Visits a <see cref="ModulesQueryFilter"/>.
        /// </summary>
        /// <param name="filter"></param>
        void Visit(ModulesQueryFilter filter);
    }
}
