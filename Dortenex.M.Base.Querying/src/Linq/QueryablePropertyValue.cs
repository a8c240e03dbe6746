/*
 * Lets a query lambda compare an entity property with a string, int, long, decimal, float,
 * DateTime, DateTimeOffset or bool. Every operator throws when run; inside an expression lambda
 * the compiler records the chosen operator as the comparison node's Method, so the operand's CLR
 * type and the comparison kind are kept in the tree. The property must be the left operand, as no
 * overload takes it on the right, so 5 == e.Property("x") does not compile.
 */
namespace Dortenex.M.Base.Querying.Linq
{
    using System;

    /// <summary>
    /// Object which defines a queryable property of the entity. This object indicates which property is being queried
    /// It should NEVER contain a value as this object's value is never actually evaluated (code using it is converted to M7 Api Query)
    ///
    /// Usage: entity.Property("PropertyExample") == "Foo"
    /// </summary>
    /// <remarks>
    /// A value of this object is meaningless. Use it in queries to designate which property to query.
    /// </remarks>
    public class QueryablePropertyValue
    {
        /// <summary>
        /// Strings get only == and !=; an ordering such as &gt; "a" has no overload, and substring
        /// or prefix tests go through the extension methods instead.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, string obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, string obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// In Property("count") == 5 the int overload is the exact match, so it wins over long,
        /// decimal and float, which 5 could also reach by implicit conversion; byte and short
        /// values land here too.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ordering operators come in the pairs C# requires, &gt; with &lt; and &gt;= with &lt;=,
        /// for each numeric and date type.
        /// </summary>
        public static bool operator >(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, int obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Taken by long values and L-suffixed literals such as 5L; a plain int literal never
        /// reaches it.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, long obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Taken by decimal values and m-suffixed literals such as 9.99m. A bare 9.99 is a double,
        /// which converts implicitly to neither decimal nor float, so it matches no overload and
        /// fails to compile.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, decimal obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Taken by float values and f-suffixed literals such as 1.5f; a double must be cast first.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, float obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A DateTime operand matches here exactly, so although it could convert to DateTimeOffset,
        /// the tree records a DateTime comparison.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, DateTime obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Taken by DateTimeOffset operands; a DateTime prefers its own exact overloads above.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator >=(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator <=(QueryablePropertyValue obj1, DateTimeOffset obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Property("flag") == true binds here rather than converting the property to bool, because
        /// a user-defined operator fitting both operand types exists.
        /// </summary>
        public static bool operator ==(QueryablePropertyValue obj1, bool obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryablePropertyValue obj1, bool obj2)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lets a property act alone as a predicate, as in Where(e =&gt; e.Property("active")) or
        /// !e.Property("active"); the tree then shows the property inside a Convert node whose
        /// Method is this operator.
        /// </summary>
        public static implicit operator bool (QueryablePropertyValue obj)
        {
            throw new NotImplementedException();
        }
    }
}
