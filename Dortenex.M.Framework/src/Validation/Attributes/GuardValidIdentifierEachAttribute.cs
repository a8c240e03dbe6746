/*
 * Applies identifier validation to every element of a collection property. Elements are read the
 * same way for non-generic dictionaries, generic read-only dictionaries found by reflection, and
 * other enumerables. Values are checked before keys, and keys only when ValidateKeys is set.
 * ValidateItem reports null items and strings that fail Validators.IsValidIdentifier for Type,
 * LowerCaseOnly and MaxLength. A null item stops its loop, while an invalid string is reported and
 * the loop continues, so each invalid string before the first null gets its own report.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using Dortenex.M.Framework.Utilities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class GuardValidIdentifierEachAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// -1 means no explicit maximum; ValidateItem then receives null and formats its message
        /// with the type's own maximum.
        /// </summary>
        private int _maxLength = -1;

        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                if (value != -1)
                {
                    // Bounds the value by the maximum of whichever Type is set when this setter
                    // runs.
                    Guard.InRange(nameof(MaxLength), value, 1, Validators.GetIdentifierTypeMaxLength(Type));
                }

                _maxLength = value;
            }
        }

        public bool LowerCaseOnly { get; set; }

        public IdentifierType Type { get; set; }

        /// <summary>
        /// When true, keys are also checked, after the values and only if no value was null.
        /// </summary>
        public bool ValidateKeys { get; set; }

        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // Converted once, so every item check in this call uses the same optional maximum.
            int? maxLength = MaxLength != -1 ? MaxLength : default(int?);

            if (target == null)
            {
                // A null collection is reported once, and nothing else is checked.
                reports.Add(new ValidationFailureReport(ErrorMessage ?? ("Property '" + propertyName + "' can not be null"), target, propertyName));
                return;
            }

            if (target is IDictionary dictionary)
            {
                bool shouldContinue = true;
                foreach (var item in dictionary.Values)
                {
                    shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' values", propertyName, ErrorMessage, Type, maxLength, LowerCaseOnly);

                    if (!shouldContinue)
                    {
                        break;
                    }
                }

                // shouldContinue is false only if a value was null, because invalid strings do not
                // end the values loop.
                if (ValidateKeys && shouldContinue)
                {
                    foreach (var item in dictionary.Keys)
                    {
                        shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' keys", propertyName, ErrorMessage, Type, maxLength, LowerCaseOnly);

                        if (!shouldContinue)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                var type = target.GetType();
                // Handles generic read-only dictionaries that are not IDictionary. The interfaces
                // of the open definition are tested, and Values and Keys are fetched by property
                // name through reflection.
                if (type.IsConstructedGenericType && type.GetGenericTypeDefinition().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)))
                {
                    bool shouldContinue = true;
                    var values = type.GetProperties().First(pi => pi.Name == "Values").GetValue(target) as IEnumerable;
                    foreach (var item in values)
                    {
                        shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' values", propertyName, ErrorMessage, Type, maxLength, LowerCaseOnly);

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
                            shouldContinue = ValidateItem(item, reports, "Dictionary property '" + propertyName + "' keys", propertyName, ErrorMessage, Type, maxLength, LowerCaseOnly);

                            if (!shouldContinue)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (target is IEnumerable enumerable)
                {
                    // A string target is enumerated as chars; char items are not strings, so they
                    // pass unchecked.
                    foreach (var item in enumerable)
                    {
                        var shouldContinue = ValidateItem(item, reports, "Collection property '" + propertyName + "'", propertyName, ErrorMessage, Type, maxLength, LowerCaseOnly);
                        if (!shouldContinue)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Items that are neither null nor string pass without a report.
        /// </summary>
        private static bool ValidateItem(object item, ICollection<ValidationFailureReport> reports, string errorMessagePrefix, string propertyName = null, string errorMessage = null, IdentifierType type = IdentifierType.Programming, int? maxLength = null, bool lowerCaseOnly = false)
        {
            bool result = true;
            if (item == null)
            {
                reports.Add(new ValidationFailureReport(errorMessage ?? (errorMessagePrefix + " can not contain null items"), item, propertyName));
                result = false;
            }
            else if (item is string s && !Validators.IsValidIdentifier(s, type, lowerCaseOnly, maxLength))
            {
                string formattedLengthRange = maxLength.HasValue ?
                    Text.Range(Validators.GetIdentifierTypeMinLength(type), maxLength.Value) :
                    Text.Range(Validators.GetIdentifierTypeMinLength(type), Validators.GetIdentifierTypeMaxLength(type));

                // Reported without setting result to false. Example: for [s1, null, s2] where s1
                // is invalid, s1 is reported, then the null is reported and stops the loop, and s2
                // is never checked.
                reports.Add(new ValidationFailureReport(
                    errorMessage ?? (errorMessagePrefix + " can contain only " + (lowerCaseOnly ? "lowercase " : string.Empty) + "string(s): " + Validators.GetIdentifierTypeAllowedCharactersDescription(type) + ", with length range " + formattedLengthRange + "."), item, propertyName));
            }

            return result;
        }
    }
}
