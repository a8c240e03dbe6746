using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Dortenex.M.Sdk.Utilities
{
    /// <summary>
    /// Provides methods to test simple preconditions.
    /// </summary>
    [DebuggerStepThrough]
    public static class SdkGuard
    {
        /// <summary>
        /// Ensures that the value of the specified argument must be a valid id or null.
        /// </summary>
        /// <param name="parameterName">The name of the argument.</param>
        /// <param name="id">The id to check.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value of the specified argument is zero or negative.</exception>
        public static void ValidId(string parameterName, long? id)
        {
            // Null is accepted. Zero and negative values fail, so 0 and -5 both throw.
            if (id != null && id.Value <= 0)
            {
                var message = $"Argument '{parameterName}' must be a strictly positive id (if not null).";
                throw new ArgumentOutOfRangeException(parameterName, message);
            }
        }

        /// <summary>
        /// Ensures that the value of the specified argument is not negative.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value of the specified argument is negative.</exception>
        public static void NotNegative(string argument, long value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' cannot be negative, but was '{value}'.");
        }

        /// <summary>
        /// Ensures that the value of the specified argument must be strictly positive.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value of the specified argument is zero or negative.</exception>
        public static void StrictlyPositive(string argument, int value)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be strictly positive, but was '{value}'.");
        }

        /// <summary>
        /// Ensures that the value of the specified argument must be strictly positive.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value of the specified argument is zero or negative.</exception>
        public static void StrictlyPositive(string argument, TimeSpan value)
        {
            // TimeSpan.Zero and any negative span are rejected.
            if (value.CompareTo(TimeSpan.Zero) <= 0)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be strictly positive, but was '{value}'.");
        }

        /// <summary>
        /// Ensures that the ids contained ids are valid ids.
        /// </summary>
        /// <param name="parameterName">The name of the argument.</param>
        /// <param name="ids">The ids to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when any id of the specified argument is less then or equal to zero.</exception>
        public static void ValidIds(string parameterName, IEnumerable<long> ids)
        {
            if (ids == null)
            {
                var message = $"Argument '{parameterName}' cannot be null.";
                throw new ArgumentNullException(parameterName, message);
            }

            // Fails on the first id that is not valid. An empty sequence passes.
            foreach (var id in ids)
            {
                if (id <= 0)
                {
                    var message = $"Value ({id}) must be strictly positive.";
                    throw new ArgumentOutOfRangeException(parameterName, message);
                }
            }
        }

        /// <summary>
        /// Ensures that the value is bigger then a provided minimum.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <param name="minimum">The minimum value.</param>
        public static void GreaterThan(string argument, long value, long minimum)
        {
            // Strict comparison: a value equal to the minimum throws. For example, value 5 with
            // minimum 5 fails.
            if (value <= minimum)
                throw new ArgumentOutOfRangeException(argument, value, $"Argument '{argument}' must be greater than '{minimum}'");
        }

        /// <summary>
        /// Ensures that the value of the specified argument should not be a collection without items.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the collection of specified argument has no items.</exception>
        public static void NotNullOrEmptyCollection<T>(string argument, T value) where T : IEnumerable
        {
            NotNull(argument, value);

            // Throws ArgumentOutOfRangeException, which derives from ArgumentException.
            if (!value.Cast<object>().Any())
                throw new ArgumentOutOfRangeException(argument, $"Argument '{argument}' cannot be an empty collection.");
        }

        /// <summary>
        /// Ensures that either it is null or a non-zero valid id.
        /// </summary>
        /// <param name="parameterName">The name of the argument.</param>
        /// <param name="ids">The ids to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified argument has more then one id.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the id of the specified argument is less then or equal to zero.</exception>
        public static void NotNullMaxOneId(string parameterName, IEnumerable<long> ids)
        {
            if (ids == null)
            {
                var message = $"Argument '{parameterName}' cannot be null.";
                throw new ArgumentNullException(parameterName, message);
            }

            // An empty sequence is valid and is not checked further.
            if (!ids.Any())
                return;

            // The sequence is enumerated again here and on the next check, so it should give the
            // same items each time.
            if (ids.Count() > 1)
                throw new ArgumentException($"Argument '{parameterName}' should not have more than one id.", parameterName);
            if (ids.First() <= 0)
                throw new ArgumentOutOfRangeException(parameterName, $"Argument '{parameterName}' must have a strictly positive id.");
        }


        /// <summary>
        /// Ensures that the value of the specified argument is neither null nor an empty string.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the string of the specified argument is empty.</exception>
        public static void NotNullOrWhiteSpace(string argument, string value)
        {
            // The null case is checked first so that null throws ArgumentNullException rather than
            // ArgumentException.
            NotNull(argument, value);

            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentException($"Argument '{argument}' cannot be an empty or white space string.", argument);
        }

        /// <summary>
        /// Ensures that the value of the specified argument is not null.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        public static void NotNull(string argument, object value)
        {
            if (value == null)
                throw new ArgumentNullException(argument, $"Argument '{argument}' cannot be null.");
        }

        /// <summary>
        /// Ensures that the value of the specified collection is not null and does not contain any null or <see cref="CultureInfo.InvariantCulture"/> values.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="cultures">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the value of the specified collection contains null or invariant culture values.</exception>
        public static void NotNullOrInvariantCultureEach(string argument, IEnumerable<CultureInfo> cultures)
        {
            NotNull(argument, cultures);
            foreach (var culture in cultures)
            {
                // Compares by culture equality, so any instance equal to the invariant culture is
                // rejected too.
                if (culture == null || CultureInfo.InvariantCulture.Equals(culture))
                    throw new ArgumentException($"Argument '{argument}' cannot be a collection with null or invariant cultures.", argument);
            }
        }

        /// <summary>
        /// Ensures that the value of the specified collection is not null and does not contain any null values.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null or contains null values.</exception>
        public static void NotNullEach<T>(string argument, T value) where T : IEnumerable
        {
            NotNull(argument, value);
            
            // Any null item throws ArgumentNullException, not ArgumentException.
            if (value.Cast<object>().Any(v => v == null))
                throw new ArgumentNullException(argument, $"Argument '{argument}' cannot be a collection with null values.");
        }

        /// <summary>
        /// Ensures that the value of the specified argument is not null or invariant culture.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="culture">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the value of the specified argument is <see cref="CultureInfo.InvariantCulture"/>.</exception>
        public static void NotNullOrInvariantCulture(string argument, CultureInfo culture)
        {
            NotNull(argument, culture);
            if (CultureInfo.InvariantCulture.Equals(culture))
                throw new ArgumentException($"Argument '{argument}' cannot be invariant culture.", argument);
        }

        /// <summary>
        /// Ensures that the value contains only strings that are not null or empty.
        /// </summary>
        /// <param name="argument">The name of the argument.</param>
        /// <param name="value">The value to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the value of the specified argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the value of the specified argument contains null, empty or white space strings.</exception>
        public static void NotNullOrWhiteSpaceEach(string argument, IEnumerable<string> value)
        {
            NotNull(argument, value);
            if (value != null)
            {
                // Null, empty and whitespace-only items all throw.
                if (value.Any(v => string.IsNullOrWhiteSpace(v)))
                    throw new ArgumentException($"Argument '{argument}' cannot be a collection with null or white space values.", argument);
            }
        }
    }
}
