/*
 * Adds string helpers for stripping whitespace, converting to and from Base64 through UTF-8,
 * repeating a string with an optional delimiter, counting UTF-8 bytes and removing control
 * characters. The methods are independent, and both Size overloads share one counting rule.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;

namespace Dortenex.M.Framework.Utilities
{
    public static class StringExtensions
    {
        public static string RemoveWhitespace(this string str)
        {
            Guard.NotNull(nameof(str), str);

            // A null separator array splits on every whitespace character, and dropping the empty
            // pieces before concatenating leaves only the other text, so " a b\tc " becomes "abc".
            return string.Concat(str.Split(default(char[]), StringSplitOptions.RemoveEmptyEntries));
        }

        public static string Base64Encode(this string str)
        {
            // Will not handle null properly.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        public static string Base64Decode(this string str)
        {
            // Will not handle null properly.
            var data = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(data);
        }

        public static string Mul(this string value, int multiplier, string delimiter = null)
        {
            Guard.NotNull(nameof(value), value);

            // Zero or negative counts give an empty string instead of throwing.
            if (multiplier <= 0)
            {
                return string.Empty;
            }

            bool isDelimiterProvided = !string.IsNullOrEmpty(delimiter);
            var sb = new StringBuilder();

            for (int i = 0; i < multiplier; i++)
            {
                // The delimiter goes only between copies, so "ab".Mul(3, "-") gives "ab-ab-ab".
                if (isDelimiterProvided && i > 0)
                {
                    sb.Append(delimiter);
                }

                sb.Append(value);
            }

            return sb.ToString();
        }

        public static int Size(this IEnumerable<string> strs)
        {
            // Sums the UTF-8 byte counts of the elements, and null elements count as zero.
            return strs.Select(Size).Sum();
        }

        public static int Size(this string str)
        {
            return str != null ? Encoding.UTF8.GetByteCount(str) : 0;
        }

        public static string RemoveControlCharacters(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return str;
            }

            return new string(str.Where(c => !char.IsControl(c)).ToArray());
        }
    }
}
