/*
 * Stands for a relation in a query lambda. Only equality and inequality with a long id exist, with
 * the relation on the left, and both throw if run.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System;

    /// <remarks>
    /// Similar to QueryablePropertyValue, but for relations
    /// </remarks>
    public class QueryableRelationValue
    {
        public static bool operator ==(QueryableRelationValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryableRelationValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }
    }
}
