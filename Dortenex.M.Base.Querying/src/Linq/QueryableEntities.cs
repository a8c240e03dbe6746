/*
 * Root queryable for building entity queries with re-linq: the parameterless constructor pairs the
 * default parser with an executor whose every method throws, so query operators only grow an
 * expression tree, and enumerating or aggregating the result throws NotImplementedException.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Remotion.Linq;
    using Remotion.Linq.Parsing.Structure;

    public class QueryableEntities<T> : QueryableBase<T>
    {
        /// <summary>
        /// Lets a provider wrap a new expression, such as one chained by Where, in this type.
        /// </summary>
        public QueryableEntities(System.Linq.IQueryProvider provider, Expression expression)
            : base(provider, expression)
        {
        }

        public QueryableEntities()
            : base(QueryParser.CreateDefault(), new DummyQueryExecutor())
        {
        }

        private class DummyQueryExecutor : IQueryExecutor
        {
            public IEnumerable<T1> ExecuteCollection<T1>(QueryModel queryModel)
            {
                throw new System.NotImplementedException();
            }

            public T1 ExecuteScalar<T1>(QueryModel queryModel)
            {
                throw new System.NotImplementedException();
            }

            public T1 ExecuteSingle<T1>(QueryModel queryModel, bool returnDefaultWhenEmpty)
            {
                throw new System.NotImplementedException();
            }
        }
    }
}
