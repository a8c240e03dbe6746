/*
 * Builds a HashSet from a sequence, using the default equality comparer when no comparer is
 * passed.
 */
using System.Collections.Generic;

namespace Dortenex.M.Framework.Utilities.Shims
{
    public static class EnumerableExtensions
    {
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            return comparer == null ? new HashSet<T>(source) : new HashSet<T>(source, comparer);
        }
    }
}
