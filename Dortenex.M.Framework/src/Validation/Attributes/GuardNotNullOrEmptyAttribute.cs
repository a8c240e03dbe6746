/*
 * Fails a null target, an empty string (or a blank one when DisallowWhiteSpaceString is set), and
 * an enumerable with no elements. Each call adds at most one report. Other non-null values, such
 * as numbers, always pass.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// A validation attribute ensuring nulls/empties are properly handled.
    /// </summary>
    public class GuardNotNullOrEmptyAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// Gets or sets a value indicating whether to fail the target string which is null, empty or consists of only whitespace characters.
        /// </summary>
        public bool DisallowWhiteSpaceString { get; set; } = false;

        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>.
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target == null)
            {
                reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be null", target, propertyName));
                return;
            }

            // Strings are tested before IEnumerable because a string is also enumerable; otherwise
            // an empty string would get the empty-collection message.
            if (target is string)
            {
                var targetStr = target as string;
                // The flag picks the test: "  " passes by default but fails when
                // DisallowWhiteSpaceString is true, and "" fails either way.
                if (DisallowWhiteSpaceString)
                {
                    if (string.IsNullOrWhiteSpace(targetStr))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be empty or white space string", target, propertyName));
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(targetStr))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be empty", target, propertyName));
                        return;
                    }
                }
            }
            else if (target is IEnumerable enumerable)
            {
                var empty = true;
                // Only the first element is requested and the loop breaks at once, so a lazy
                // sequence is started but not consumed. An empty array or dictionary counts as
                // empty here.
                foreach (var e in enumerable)
                {
                    empty = false;
                    break;
                }

                if (empty)
                {
                    reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be empty collection", target, propertyName));
                }
            }
        }
    }
}
