/*
 * In tests a relation against several ids: the params form takes them inline, as In(12, 34), the
 * other takes an existing sequence, and both throw if run.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections.Generic;

    public static class QueryableRelationValueExtensions
    {
        public static bool In(this QueryableRelationValue value, IEnumerable<long> values)
        {
            throw new System.NotImplementedException();
        }

        public static bool In(this QueryableRelationValue value, params long[] values)
        {
            throw new System.NotImplementedException();
        }
    }
}
