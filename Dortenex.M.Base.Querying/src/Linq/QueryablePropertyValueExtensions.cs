namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections.Generic;

    /// <remarks>
    /// Custom methods that can be invoked in queries on a QueryablePropertyValue. Invoking these methods will result in a <see cref="NotImplementedException"/>.
    /// This means that these methods and any expression they are a part of can NOT be consumed as regular code. They are sort of an API which is intercepted on the
    /// client side and converted to other uses (i.e. to API queries).
    /// 
    /// Usage: entitiesQueryable.Where(entity => entity.Property("property").In(1234, 5678))
    /// </remarks>
    public static class QueryablePropertyValueExtensions
    {
        /// <summary>
        /// Values are typed as object, so mixed types compile; nothing here checks them against the
        /// property.
        /// </summary>
        public static bool In(this QueryablePropertyValue value, IEnumerable<object> values)
        {
            throw new System.NotImplementedException();
        }

        public static bool In(this QueryablePropertyValue value, params object[] values)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Contains, StartsWith and EndsWith take a string argument and only mark text matching in
        /// the expression.
        /// </summary>
        public static bool Contains(this QueryablePropertyValue queryablePropertyValue, string value)
        {
            throw new System.NotImplementedException();
        }

        public static bool StartsWith(this QueryablePropertyValue queryablePropertyValue, string value)
        {
            throw new System.NotImplementedException();
        }

        public static bool EndsWith(this QueryablePropertyValue queryablePropertyValue, string value)
        {
            throw new System.NotImplementedException();
        }
    }
}
