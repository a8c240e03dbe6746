/*
 * Argument checks that throw when a precondition fails and return quietly otherwise. Each string
 * and collection check calls NotNull first, so a null value gives ArgumentNullException and only a
 * non-null value reaches the content test. The messages quote the argument name.
 * AgainstInvalidIdentifier leaves the rules to Validators and builds its message from the same
 * rule data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Dortenex.M.Framework.Validation;

namespace Dortenex.M.Framework.Utilities
{
    /// <summary>
    /// Provides methods to test simple preconditions of arguments.
    /// </summary>
    [DebuggerStepThrough]
    public static class Guard
    {
        public static void NotNull(string argument, object value)
        {
            if (value == null)
                throw new ArgumentNullException(argument, $"Argument '{argument}' cannot be null.");
        }

        /// <summary>
        /// Ensures that the string is neither null nor empty; with <paramref name="allowWhiteSpace"/> false a white space string fails too.
        /// </summary>
        public static void NotNullOrEmpty(string argument, string value, bool allowWhiteSpace = true)
        {
            NotNull(argument, value);

            // With the default allowWhiteSpace true, "   " passes because only length zero fails.
            // With false, it fails through IsNullOrWhiteSpace.
            if (value.Length == 0 || (!allowWhiteSpace && string.IsNullOrWhiteSpace(value)))
                throw new ArgumentException($"Argument '{argument}' cannot be an empty string.", argument);
        }

        public static void NotNullOrWhiteSpace(string argument, string value)
        {
            NotNull(argument, value);

            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentException($"Argument '{argument}' cannot be an empty or white space string.", argument);
        }

        public static void NotNullEach<T>(string argument, T value) where T : IEnumerable
        {
            NotNull(argument, value);

            // Cast<object> boxes value-type items, so a collection of ints never fails here. The
            // scan stops at the first null.
            if (value.Cast<object>().Any(v => v == null))
                throw new ArgumentNullException(argument, $"Argument '{argument}' cannot be a collection with null values.");
        }

        public static void NotNullOrWhiteSpaceEach(string argument, IEnumerable<string> value)
        {
            NotNull(argument, value);

            // A null element counts as invalid here and gives ArgumentException, not the
            // ArgumentNullException that NotNullEach throws.
            if (value.Any(string.IsNullOrWhiteSpace))
                throw new ArgumentException($"Argument '{argument}' cannot be a collection with null or white space values.", argument);
        }

        public static void NotNullOrEmptyCollection<T>(string argument, T value) where T : IEnumerable
        {
            NotNull(argument, value);

            // Any reads at most the first element, so a lazy sequence is started but not
            // enumerated in full. An empty sequence gives ArgumentOutOfRangeException.
            if (!value.Cast<object>().Any())
                throw new ArgumentOutOfRangeException(argument, $"Argument '{argument}' cannot be an empty collection.");
        }

        public static void NotNullOrInvariantCultureEach(string argument, IEnumerable<CultureInfo> cultures)
        {
            NotNull(argument, cultures);

            // Rejects both null entries and CultureInfo.InvariantCulture. Any other culture,
            // including a neutral one such as "en", passes.
            if (cultures.Any(culture => culture == null || CultureInfo.InvariantCulture.Equals(culture)))
                throw new ArgumentException($"Argument '{argument}' cannot be a collection with null or invariant cultures.", argument);
        }

        public static void ValidId(string argument, long? id)
        {
            // Null means no id and passes. Zero and negatives fail, so 1 is the smallest accepted
            // id.
            if (id != null && id.Value <= 0)
                throw new ArgumentOutOfRangeException(argument, $"Argument '{argument}' must be a strictly positive id (if not null).");
        }

        public static void NotNegative(string argument, long value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' cannot be negative, but was '{value}'.");
        }

        public static void StrictlyPositive(string argument, long value)
        {
            // Zero fails here, although it passes NotNegative.
            if (value <= 0)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be strictly positive, but was '{value}'.");
        }

        public static void StrictlyPositive(string argument, TimeSpan value)
        {
            // TimeSpan.Zero fails, as does any negative span.
            if (value <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be strictly positive, but was '{value}'.");
        }

        public static void InRange(string argument, long value, long minimum, long maximum)
        {
            // Both bounds are inclusive: a value of 5 with range 1 to 5 passes, and 6 fails.
            if (value < minimum || value > maximum)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be in range {Text.Range(minimum, maximum)}, but was '{value}'.");
        }

        public static void IsUTC(string argument, DateTime value)
        {
            // Local and Unspecified kinds both fail, even when the value holds the same clock time
            // as UTC.
            if (value.Kind != DateTimeKind.Utc)
                throw new ArgumentException($"Argument '{argument}' must be a UTC date time, but was of kind '{value.Kind}'.", argument);
        }

        /// <summary>
        /// Ensures that the value is a valid identifier of the given type (see <see cref="Validators"/>).
        /// </summary>
        public static void AgainstInvalidIdentifier(string argument, string value, IdentifierType validation = IdentifierType.Programming, bool lowerCaseOnly = false, int? maxLength = null)
        {
            NotNull(argument, value);

            if (!Validators.IsValidIdentifier(value, validation, lowerCaseOnly, maxLength))
            {
                // The reported upper bound is the caller's maxLength when one is given, matching
                // the limit IsValidIdentifier applied. The lower bound always comes from the type.
                var range = Text.Range(Validators.GetIdentifierTypeMinLength(validation), maxLength ?? Validators.GetIdentifierTypeMaxLength(validation));
                throw new ArgumentException($"Argument '{argument}' with value '{value}' has to be {Validators.GetIdentifierTypeAllowedCharactersDescription(validation, lowerCaseOnly)}, with length range {range}.", argument);
            }
        }
    }
}
