/*
 * Conversions between nullable values and sentinel defaults, culture lists, culture load options
 * and label dictionaries keyed by culture or culture name. A null input never throws in these
 * helpers; it becomes an empty or default result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Sdk.Mappers
{
    public static class MappingUtilities
    {
        public static DateTime? ToNullableDate(this DateTime dateTime)
        {
            // DateTime.MinValue stands for "no date", so MinValue maps to null, and NullableToDate
            // maps null back to MinValue.
            return dateTime == DateTime.MinValue ? (DateTime?) null : dateTime;
        }

        public static DateTime NullableToDate(DateTime? dateTime)
        {
            return dateTime ?? DateTime.MinValue;
        }

        public static long? ToNullableId(this long id)
        {
            // Zero and negative ids both become null, so -5 comes back from NullableToId as 0, not
            // -5.
            return id > 0 ? id : (long?) null;
        }

        public static long NullableToId(this long? id)
        {
            return id ?? 0;
        }

        public static CultureInfo[] GetCulturesWithoutInvariant(IEnumerable<CultureInfo> cultures)
        {
            return cultures == null 
                ? Array.Empty<CultureInfo>()
                : cultures.Where(x => x != CultureInfo.InvariantCulture).ToArray();
        }
        public static CultureInfo[] AddInvariantIfEmpty(IEnumerable<CultureInfo> cultures)
        {
            // Union appends the invariant culture and drops duplicates whether or not the input is
            // empty; for example, [en-US] gives [en-US, invariant], and null gives [invariant].
            return cultures == null 
                ? new [] { CultureInfo.InvariantCulture }
                : cultures.Union(new [] { CultureInfo.InvariantCulture }).ToArray();
        }

        public static ICultureLoadOption SdkCulturesToLoadOption(this IEnumerable<CultureInfo> cultures)
        {
            // A null or empty sequence gives CultureLoadOption.None rather than an option with no
            // cultures.
            return cultures == null || !cultures.Any()
                ? CultureLoadOption.None
                : new CultureLoadOption(cultures);
        }

        public static IDictionary<CultureInfo, string> MapLabels(IDictionary<string, string> dict)
        {
            return dict == null 
                ? new Dictionary<CultureInfo, string>() 
                : dict.ToDictionary(x => new CultureInfo(x.Key), x => x.Value);
        }

        public static Dictionary<string, string> MapLabels(this IDictionary<CultureInfo, string> dict)
        {
            // Keys become each culture's Name, for example "en-US".
            return dict == null 
                ? new Dictionary<string, string>() 
                : dict.ToDictionary(x => x.Key.Name, x => x.Value);
        }
    }
}
