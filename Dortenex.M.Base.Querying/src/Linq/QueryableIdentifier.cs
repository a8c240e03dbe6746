namespace Dortenex.M.Base.Querying.Linq
{
    using System;

    /// <remarks>
    /// A queryable entity identifier property of the IQueryableEntity
    /// A value of this object is meaningless. Use it in queries to designate which property to query.
    ///
    /// Usage: entity.Identifier == "identifier"
    /// </remarks>
    public class QueryableIdentifier
    {
        /// <summary>
        /// Only equality and inequality against a string compile for identifiers.
        /// </summary>
        public static bool operator ==(QueryableIdentifier obj1, string obj2)
        {
            throw new NotImplementedException();
        }

        public static bool operator !=(QueryableIdentifier obj1, string obj2)
        {
            throw new NotImplementedException();
        }
    }
}
