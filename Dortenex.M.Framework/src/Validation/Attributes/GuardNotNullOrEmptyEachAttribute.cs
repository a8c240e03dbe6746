/*
 * Property validation attribute that rejects a null collection and, inside it, null items, empty
 * or optionally whitespace strings, and empty nested collections. Validate picks how to enumerate
 * the target: a non-generic IDictionary, a constructed generic type whose definition implements
 * IReadOnlyDictionary<,> (read through reflection), or any other IEnumerable. It hands each
 * element to ValidateItem. Each loop stops at the first failing element, so one call adds at most
 * one report.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using Dortenex.M.Framework.Utilities;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class GuardNotNullOrEmptyEachAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// When true, whitespace-only strings fail as well as empty ones.
        /// </summary>
        public bool DisallowWhiteSpaceString { get; set; }

        /// <summary>
        /// When true, dictionary keys are checked after the values, but only if every value passed.
        /// </summary>
        public bool ValidateKeys { get; set; }

        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target == null)
            {
                // A custom ErrorMessage replaces the generated text wholesale, here and in every
                // item report.
                reports.Add(new ValidationFailureReport(ErrorMessage ?? "Property '" + propertyName + "' can not be null", target, propertyName));
                return;
            }

            if (target is IDictionary dictionary)
            {
                bool shouldContinue = true;
                foreach (var item in dictionary.Values)
                {
                    shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' values", propertyName, ErrorMessage, DisallowWhiteSpaceString);
                    if (!shouldContinue)
                    {
                        break;
                    }
                }

                // Keys are skipped once a value has failed, which keeps the limit of one report
                // per call.
                if (ValidateKeys && shouldContinue)
                {
                    foreach (var item in dictionary.Keys)
                    {
                        shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' keys", propertyName, ErrorMessage, DisallowWhiteSpaceString);
                        if (!shouldContinue)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Non-null targets that are neither dictionaries nor enumerable fall through both
                // branches below and produce no report.
                var type = target.GetType();
                // Handles generic read-only dictionaries that are not non-generic IDictionary. The
                // interface test runs on the open generic definition, and Values and Keys are then
                // fetched by property name.
                if (type.IsConstructedGenericType && type.GetGenericTypeDefinition().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)))
                {
                    bool shouldContinue = true;
                    var values = type.GetProperties().First(pi => pi.Name == "Values").GetValue(target) as IEnumerable;
                    foreach (var item in values)
                    {
                        shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' values", propertyName, ErrorMessage, DisallowWhiteSpaceString);
                        if (!shouldContinue)
                        {
                            break;
                        }
                    }

                    if (ValidateKeys && shouldContinue)
                    {
                        var keys = type.GetProperties().First(pi => pi.Name == "Keys").GetValue(target) as IEnumerable;
                        foreach (var item in keys)
                        {
                            shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' keys", propertyName, ErrorMessage, DisallowWhiteSpaceString);
                            if (!shouldContinue)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (target is IEnumerable enumerable)
                {
                    // A string target lands here as a sequence of chars; boxed chars are neither
                    // null, string nor enumerable, so every character passes.
                    foreach (var item in enumerable)
                    {
                        if (!ValidateItem(item, reports, "Collection property '" + propertyName + "'", propertyName, ErrorMessage, DisallowWhiteSpaceString))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false after adding a report so the caller stops iterating. Items of any type
        /// other than string or IEnumerable pass.
        /// </summary>
        private static bool ValidateItem(object item, ICollection<ValidationFailureReport> reports, string errorMessagePrefix, string propertyName = null, string errorMessage = null, bool disallowWhiteSpaceString = false)
        {
            bool result = true;
            if (item == null)
            {
                reports.Add(new ValidationFailureReport(errorMessage ?? (errorMessagePrefix + " can not contain null items"), item, propertyName));
                result = false;
            }
            else if (item is string s)
            {
                // With the flag set, "  " fails with the white space message; without it, only ""
                // fails.
                if (disallowWhiteSpaceString)
                {
                    if (string.IsNullOrWhiteSpace(s))
                    {
                        reports.Add(new ValidationFailureReport(errorMessage ?? (errorMessagePrefix + " can not contain empty or white space string"), item, propertyName));
                        result = false;
                    }
                }
                else if (string.IsNullOrEmpty(s))
                {
                    reports.Add(new ValidationFailureReport(errorMessage ?? (errorMessagePrefix + " can not contain empty string"), item, propertyName));
                    result = false;
                }
            }
            else if (item is IEnumerable enumerable)
            {
                // Emptiness is detected by starting enumeration and breaking after the first
                // element, so at most one element is read and nested contents are not inspected.
                var enumerableIsEmpty = true;
                foreach (var _ in enumerable)
                {
                    enumerableIsEmpty = false;
                    break;
                }

                if (enumerableIsEmpty)
                {
                    reports.Add(new ValidationFailureReport(errorMessage ?? (errorMessagePrefix + " can not contain empty collection"), item, propertyName));
                    result = false;
                }
            }

            return result;
        }
    }
}
