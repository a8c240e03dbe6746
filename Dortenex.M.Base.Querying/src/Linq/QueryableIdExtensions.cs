namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections.Generic;

    /// <remarks>
    /// Custom methods that can be invoked in queries on a queryable ID. Invoking these methods will result in a <see cref="NotImplementedException"/>.
    /// This means that these methods and any expression they are a part of can NOT be consumed as regular code. They are sort of an API which is intercepted on the
    /// client side and converted to other uses (i.e. to API queries).
    /// 
    /// Usage: entitiesQueryable.Where(entity => entity.Id.In(1234, 2468))
    /// </remarks>
    public static class QueryableIdExtensions
    {
        /// <summary>
        /// The params form allows entity.Id.In(1234, 2468); both overloads only mark the
        /// expression.
        /// </summary>
        public static bool In(this QueryableId value, IEnumerable<long> values)
        {
            throw new System.NotImplementedException();
        }

        public static bool In(this QueryableId value, params long[] values)
        {
            throw new System.NotImplementedException();
        }
    }
}
