namespace Dortenex.M.Base.Querying.Linq
{
    using System.Globalization;
    using Framework.Essentials.LoadConfigurations;
    using Framework.Essentials.LoadOptions;

    /// <remarks>
    /// Custom methods that can be invoked in queries on an AllowedQueryableEntity. Invoking these methods will result in a <see cref="NotImplementedException"/>.
    /// This means that these methods and any expression they are a part of can NOT be consumed as regular code. They are sort of an API which is intercepted on the
    /// client side and converted to other uses (i.e. to API queries).
    /// 
    /// Usage: entitiesQueryable.Where(entity => entity.Parent("parent_relation") == 1234)
    /// </remarks>
    public static class QueryableEntityExtensions
    {
        /// <summary>
        /// Marker methods only: they are recognized by name and arguments in the parsed expression
        /// and throw if called directly.
        /// </summary>
        public static QueryablePropertyValue Property(this IQueryableEntity entity, string property)
        {
            throw new System.NotImplementedException();
        }

        public static QueryablePropertyValue Property(this IQueryableEntity entity, string property, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        public static QueryableRelationValue Parent(this IQueryableEntity entity, string relation)
        {
            throw new System.NotImplementedException();
        }
        
        /// <summary>
        /// WithProperties, WithRelations, InCultures and LoadConfiguration describe what to load
        /// rather than filtering.
        /// </summary>
        public static IQueryableEntity WithProperties(this IQueryableEntity entity, IPropertyLoadOption loadOption)
        {
            throw new System.NotImplementedException();
        }

        public static IQueryableEntity WithRelations(this IQueryableEntity entity, IRelationLoadOption loadOption)
        {
            throw new System.NotImplementedException();
        }

        public static IQueryableEntity InCultures(this IQueryableEntity entity, ICultureLoadOption loadOption)
        {
            throw new System.NotImplementedException();
        }

        public static IQueryableEntity LoadConfiguration(this IQueryableEntity entity, IQueryLoadConfiguration loadConfiguration)
        {
            throw new System.NotImplementedException();
        }
    }
}
