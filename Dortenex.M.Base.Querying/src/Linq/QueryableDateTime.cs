namespace Dortenex.M.Base.Querying.Linq
{
    using System;

    /// <remarks>
    /// DateTime property of IQueryableEntity
    /// A value of this object is meaningless. Use it in queries to designate which property to query.
    ///
    /// Usage: entity.DateTime >= DateTime.UtcNow.Subtract(TimeSpan.FromMinutes(1))
    /// </remarks>
    public class QueryableDateTime
    {
        /// <summary>
        /// Every operator here exists only so comparisons compile inside query expressions; they
        /// are read from the expression tree and throw if actually run.
        /// </summary>
        public static bool operator ==(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryableDateTime obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }
    }
}
