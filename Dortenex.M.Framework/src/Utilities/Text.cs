/*
 * Formats an interval in bracket notation, where square brackets mark included bounds and
 * parentheses mark excluded ones.
 */
using System;

namespace Dortenex.M.Framework.Utilities
{
    // Implemented using some guidance taken from http://en.wikipedia.org/wiki/Interval_(mathematics)#Terminology_and_notation
    // Borrowed nothing else from there.
    public static class Text
    {
        public static string Range(object lowerBound, object upperBound, bool includeLower = true, bool includeUpper = true)
        {
            var open = includeLower ? "[" : "(";
            var close = includeUpper ? "]" : ")";
            // A null bound prints as "?", so Range(1, null, includeUpper: false) gives "[1, ?)".
            var lower = lowerBound?.ToString() ?? "?";
            var upper = upperBound?.ToString() ?? "?";

            return $"{open}{lower}, {upper}{close}";
        }
    }
}
