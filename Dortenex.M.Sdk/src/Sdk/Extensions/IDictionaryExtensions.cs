/*
 * Copies every entry of one dictionary into another through Add. With a standard Dictionary, a
 * duplicate key throws ArgumentException after the earlier entries were already added.
 */
using System.Collections.Generic;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Extensions
{
    internal static class IDictionaryExtensions
    {
        public static void AddMany<T, E>(this IDictionary<T, E> dict, IDictionary<T, E> items)
        {
            SdkGuard.NotNull(nameof(dict), dict);
            SdkGuard.NotNull(nameof(items), items);
            foreach (var v in items)
                dict.Add(v);
        }
    }
}
