/*
 * Appends a sequence to any IList. A List<T> uses its own AddRange; any other implementation
 * receives the items one at a time through Add, in sequence order.
 */
using System.Collections.Generic;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Extensions
{
    internal static class IListExtension
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            SdkGuard.NotNull(nameof(list), list);
            SdkGuard.NotNull(nameof(items), items);

            if (list is List<T> l)
            {
                l.AddRange(items);
                return;
            }

            foreach (var item in items)
                list.Add(item);
        }
    }
}
