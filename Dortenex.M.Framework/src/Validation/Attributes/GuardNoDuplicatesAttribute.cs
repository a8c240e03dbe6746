/*
 * Reports at most one failure when the target holds a repeated element. A string is checked by
 * character, a dictionary by its values (keys are ignored), and any other enumerable by its items.
 * Each branch records the elements it has seen in a HashSet and stops at the first one already
 * present, so later duplicates add no further reports. A null or non-enumerable target yields no
 * report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// A validation attribute checking whether the target collection contains or not duplicate items.
    /// </summary>
    public class GuardNoDuplicatesAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>.
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // A null target passes here without a report.
            if (target == null)
            {
                return;
            }

            //string
            if (target is string str)
            {
                var set = new HashSet<char>();
                for (var i = 0; i < str.Length; i++)
                {
                    var currentChar = str[i];
                    // Characters compare by char value, so case matters: "abca" is reported when
                    // index 3 meets the earlier 'a', while "abcA" passes.
                    if (set.Contains(currentChar))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not contain duplicate characters", target, propertyName));
                        return;
                    }

                    set.Add(currentChar);
                }

                return;
            }

            //dictionary
            if (target is IDictionary dictionary)
            {
                // Values compare through Equals and GetHashCode, so two boxed 5s count as
                // duplicates while two distinct instances without overridden equality do not; two
                // null values also count, since the set accepts null.
                var set = new HashSet<object>();
                foreach (var val in dictionary.Values)
                {
                    if (set.Contains(val))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Dictionary property '{propertyName}' can not contain duplicate values", target, propertyName));
                        return;
                    }

                    set.Add(val);
                }
            }
            else if (
                target.GetType().IsConstructedGenericType &&
                target.GetType().GetGenericTypeDefinition().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)))
            {
                // This branch handles generic types whose definition implements
                // IReadOnlyDictionary<,> but not the non-generic IDictionary. Their Values
                // property is read by reflection, and First throws when the type has no public
                // property with that name.
                var val = target.GetType().GetProperties().First(pi => pi.Name == "Values").GetValue(target);
                var values = val as IEnumerable;

                var set = new HashSet<object>();
                foreach (var v in values)
                {
                    if (set.Contains(v))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Dictionary property '{propertyName}' can not contain duplicate values", target, propertyName));
                        return;
                    }

                    set.Add(v);
                }
            }

            //collection
            else if (target is IEnumerable enumerable)
            {
                // Strings never reach this branch because their branch has already returned.
                // Lists, arrays and other sequences use the same Equals-based comparison as the
                // dictionary branches.
                var set = new HashSet<object>();
                foreach (var e in enumerable)
                {
                    if (set.Contains(e))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Collection property '{propertyName}' can not contain duplicate values", target, propertyName));
                        return;
                    }

                    set.Add(e);
                }
            }
        }
    }
}
