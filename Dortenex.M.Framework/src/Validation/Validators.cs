/*
 * Keeps one rule per IdentifierType (a regex, a length range and a text description) and answers
 * whether a string satisfies it. IsValidIdentifier checks null, then length, then the optional
 * lowercase demand, then the pattern. The Get methods expose the same rule data, so Guard can
 * build error messages consistent with the check. An unknown type throws from GetRule instead of
 * passing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Dortenex.M.Framework.Validation
{
    /// <summary>
    /// The rules of each <see cref="IdentifierType"/>: the allowed characters and the length range.
    /// </summary>
    public static class Validators
    {
        private const string InternalPrefix = "__";

        private sealed class IdentifierRule
        {
            public IdentifierRule(string pattern, int minLength, int maxLength, string description)
            {
                // Each regex is built once, when the static rule table is created. The patterns
                // spell out both letter cases, so matching is case-sensitive; CultureInvariant
                // only has an effect together with IgnoreCase.
                Pattern = new Regex(pattern, RegexOptions.CultureInvariant);
                MinLength = minLength;
                MaxLength = maxLength;
                Description = description;
            }

            public Regex Pattern { get; }
            public int MinLength { get; }
            public int MaxLength { get; }
            public string Description { get; }
        }

        /// <summary>
        /// Every pattern is anchored with ^ and $, so the whole value must fit. For example,
        /// "my_prop" fits Programming and "1abc" does not. "a.b/c-d" fits
        /// ProgrammingExtendedHierarchical but not ProgrammingExtended, because of the '/'.
        /// </summary>
        private static readonly Dictionary<IdentifierType, IdentifierRule> Rules = new Dictionary<IdentifierType, IdentifierRule>
        {
            [IdentifierType.Programming] = new IdentifierRule(@"^[A-Za-z_][A-Za-z0-9_]*$", 1, 100, "letters, digits and underscores, not starting with a digit"),
            [IdentifierType.Ordinary] = new IdentifierRule(@"^\S(.*\S)?$", 1, 256, "any characters, not starting or ending with white space"),
            [IdentifierType.ProgrammingExtended] = new IdentifierRule(@"^[A-Za-z_][A-Za-z0-9_.\-]*$", 1, 100, "letters, digits, underscores, dots and dashes, starting with a letter or underscore"),
            [IdentifierType.ProgrammingExtendedHierarchical] = new IdentifierRule(@"^[A-Za-z_][A-Za-z0-9_.\-]*(/[A-Za-z_][A-Za-z0-9_.\-]*)*$", 1, 256, "'/'-separated parts of letters, digits, underscores, dots and dashes"),
            [IdentifierType.Redis] = new IdentifierRule(@"^[A-Za-z0-9_.:\-]+$", 1, 256, "letters, digits, underscores, dots, colons and dashes"),
            [IdentifierType.RedisStrict] = new IdentifierRule(@"^[A-Za-z0-9_:\-]+$", 1, 256, "letters, digits, underscores, colons and dashes"),
            [IdentifierType.ShortRedis] = new IdentifierRule(@"^[A-Za-z0-9_.:\-]+$", 1, 64, "letters, digits, underscores, dots, colons and dashes"),
            [IdentifierType.ShortRedisStrict] = new IdentifierRule(@"^[A-Za-z0-9_:\-]+$", 1, 64, "letters, digits, underscores, colons and dashes"),
            [IdentifierType.RedisPart] = new IdentifierRule(@"^[A-Za-z0-9_.\-]+$", 1, 256, "letters, digits, underscores, dots and dashes"),
            [IdentifierType.ShortRedisPart] = new IdentifierRule(@"^[A-Za-z0-9_.\-]+$", 1, 64, "letters, digits, underscores, dots and dashes"),
            [IdentifierType.CSS] = new IdentifierRule(@"^-?[A-Za-z_][A-Za-z0-9_\-]*$", 1, 100, "letters, digits, underscores and dashes, not starting with a digit"),
            [IdentifierType.IETFLanguageTagLike] = new IdentifierRule(@"^[A-Za-z]{1,8}(-[A-Za-z0-9]{1,8})*$", 1, 35, "'-'-separated parts of up to 8 letters or digits, starting with letters"),
            [IdentifierType.CLIVerb] = new IdentifierRule(@"^[A-Za-z][A-Za-z0-9\-]*$", 1, 50, "letters, digits and dashes, starting with a letter"),
            [IdentifierType.Token] = new IdentifierRule(@"^[A-Za-z0-9_\-]+$", 1, 512, "letters, digits, underscores and dashes"),
        };

        public static bool IsValidIdentifier(string value, IdentifierType type, bool lowerCaseOnly = false, int? maxLength = null)
        {
            var rule = GetRule(type);

            // The checks short-circuit in order. maxLength replaces only the rule's upper bound
            // and may raise it. With lowerCaseOnly, "Abc" fails because ToLowerInvariant changes
            // it, while "abc_1" passes.
            return value != null
                && value.Length >= rule.MinLength
                && value.Length <= (maxLength ?? rule.MaxLength)
                && (!lowerCaseOnly || value == value.ToLowerInvariant())
                && rule.Pattern.IsMatch(value);
        }

        /// <summary>
        /// A name that starts with two underscores is reserved for internal use.
        /// </summary>
        public static bool IsInternal(string value)
            => value != null && value.StartsWith(InternalPrefix, StringComparison.Ordinal);

        public static int GetIdentifierTypeMinLength(IdentifierType type) => GetRule(type).MinLength;

        public static int GetIdentifierTypeMaxLength(IdentifierType type) => GetRule(type).MaxLength;

        /// <summary>
        /// For Token with lowerCaseOnly set, this gives "lowercase letters, digits, underscores and
        /// dashes".
        /// </summary>
        public static string GetIdentifierTypeAllowedCharactersDescription(IdentifierType type, bool lowerCaseOnly = false)
            => (lowerCaseOnly ? "lowercase " : string.Empty) + GetRule(type).Description;

        private static IdentifierRule GetRule(IdentifierType type)
        {
            // Any enum value without an entry throws, including an integer cast to the enum, so
            // each new IdentifierType needs a rule in the table before it is used.
            if (!Rules.TryGetValue(type, out var rule))
                throw new ArgumentOutOfRangeException(nameof(type), type, $"Unknown identifier type '{type}'.");

            return rule;
        }
    }
}
