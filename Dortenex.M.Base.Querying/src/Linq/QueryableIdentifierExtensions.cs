namespace Dortenex.M.Base.Querying.Linq
{
    using System.Collections.Generic;

    /// <remarks>
    /// Custom methods that can be invoked in queries on a queryable identifier. Invoking these methods will result in a <see cref="NotImplementedException"/>.
    /// This means that these methods and any expression they are a part of can NOT be consumed as regular code. They are sort of an API which is intercepted on the
    /// client side and converted to other uses (i.e. to API queries).
    /// 
    /// Usage: entitiesQueryable.Where(entity => entity.Identifier.In("identifier1", "identifier2"))
    /// </remarks>
    public static class QueryableIdentifierExtensions
    {
        /// <summary>
        /// Both overloads throw when called; they only mark an identifier set in the expression
        /// tree.
        /// </summary>
        public static bool In(this QueryableIdentifier value, IEnumerable<string> values)
        {
            throw new System.NotImplementedException();
        }

        public static bool In(this QueryableIdentifier value, params string[] values)
        {
            throw new System.NotImplementedException();
        }
    }
}
