namespace Dortenex.M.Base.Querying.Linq
{
    using System;

    /// <remarks>
    /// A queryable entity Id property of the IQueryableEntity
    /// A value of this object is meaningless. Use it in queries to designate which property to query.
    ///
    /// Usage: entity.Id == 1234
    /// </remarks>
    public class QueryableId
    {
        /// <summary>
        /// Only equality is offered, since ids are matched exactly, e.g. entity.Id == 1234.
        /// </summary>
        public static bool operator ==(QueryableId obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryableId obj1, long obj2)
        {
            throw new NotImplementedException();
        }
    }
}
