/*
 * Fails when the target itself is null, or when any value of a dictionary or element of another
 * enumerable is null. The first null found adds a single report and ends the check. Dictionary
 * keys are not inspected, and non-enumerable targets pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// A validation attribute checking null elements inside a collection (for dictionaries, the values).
    /// </summary>
    public class GuardNotNullEachAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>.
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // Unlike the element checks below, a null collection is itself reported, with the same
            // default message as GuardNotNullAttribute.
            if (target == null)
            {
                reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be null", target, propertyName));
                return;
            }

            //dictionary should check values
            if (target is IDictionary dictionary)
            {
                // Only values are tested, so an entry with a set key and a null value still fails.
                foreach (var val in dictionary.Values)
                {
                    if (val == null)
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Dictionary property '{propertyName}' can not contain null values", target, propertyName));
                        return;
                    }
                }
            }
            else if (
                target.GetType().IsConstructedGenericType &&
                target.GetType().GetGenericTypeDefinition().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)))
            {
                // This branch covers generic read-only dictionary types that are not IDictionary;
                // their Values property is fetched by reflection. First throws when no public
                // property has that name.
                var val = target.GetType().GetProperties().First(pi => pi.Name == "Values").GetValue(target);
                var values = val as IEnumerable;

                foreach (var v in values)
                {
                    if (v == null)
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Dictionary property '{propertyName}' can not contain null values", target, propertyName));
                        return;
                    }
                }
            }
            //collection should check all values
            else if (target is IEnumerable enumerable)
            {
                // A string lands here and always passes, because its elements are chars, which
                // cannot be null.
                foreach (var e in enumerable)
                {
                    if (e == null)
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Collection property '{propertyName}' can not contain null values", target, propertyName));
                        return;
                    }
                }
            }
        }
    }
}
