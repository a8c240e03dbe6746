using System.Collections;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Models.Tracking
{
    /// <summary>
    /// Represents the status of a value, denoting whether it is dirty or not.
    /// </summary>
    public class DirtyValueCalculator
    {
        /// <summary>
        /// Compares dirtiness by hash only, so two different values with equal hashes count as
        /// clean.
        /// </summary>
        private static readonly JTokenEqualityComparer _jTokenComparer = new JTokenEqualityComparer();

        /// <summary>
        /// The cached hash code of the original value.
        /// </summary>
        public int CachedHashCode { get; private set; }

        /// <summary>
        /// Gets whether the passed in value is dirty.
        /// </summary>
        /// <param name="value">The value to check.</param>
        public bool IsDirty(object value)
        {
            // IsDirty is only meaningful after SetOriginalValue has been called. Before that the
            // cached hash is 0, so null reads as clean.
            var hashCode = ComputeHashCode(value);
            return CachedHashCode != hashCode;
        }

        /// <summary>
        /// Sets the original value.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public void SetOriginalValue(object value)
        {
            CachedHashCode = ComputeHashCode(value);
        }

        private static int ComputeHashCode(object value)
        {
            if (value == null)
                return 0;

            // JArray is checked before JToken so that arrays are hashed item by item in order.
            if (value is JArray jArray)
                return ComputeCollectionHashCode(jArray);

            if (value is JToken jToken)
                return _jTokenComparer.GetHashCode(jToken);

            if (value is string text)
                return text.GetHashCode();

            // Example: true gives 1, false gives -1. Both differ from the 0 used for null.
            if (value is bool bVal)
                return bVal ? 1 : -1;

            // Checked after string, because a string is itself IEnumerable.
            if (value is IEnumerable enumerable)
                return ComputeCollectionHashCode(enumerable);

            return value.GetHashCode();
        }

        private static int ComputeCollectionHashCode(IEnumerable collection)
        {
            if (collection == null)
                return 0;

            // Hashing depends on order. Example: [1, 2] gives (17*31+1)*31+2 = 16370, but [2, 1]
            // gives a different value. Overflow wraps around in the default unchecked context.
            var hashCode = 17;
            foreach (var item in collection)
            {
                int itemHashCode;

                if (item == null)
                    itemHashCode = 0;

                else if (item is JToken itemToken)
                    itemHashCode = _jTokenComparer.GetHashCode(itemToken);

                else itemHashCode = item.GetHashCode();

                hashCode = hashCode * 31 + itemHashCode;
            }
            return hashCode;
        }
    }
}
