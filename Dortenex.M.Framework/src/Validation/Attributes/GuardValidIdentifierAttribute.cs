/*
 * Checks that a string property is a valid identifier of the configured IdentifierType.
 * Validators.IsValidIdentifier performs the test, and a failure reports the allowed characters and
 * length range. Null fails unless Optional is set, and non-string values add no report.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using Dortenex.M.Framework.Utilities;
    using System;
    using System.Collections.Generic;

    public class GuardValidIdentifierAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// -1 marks no explicit maximum; in that case null is passed on, and the message shows the
        /// type's own maximum.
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
                    // The upper limit comes from Type as it stands when this setter runs, so Type
                    // must already hold the intended value.
                    Guard.InRange(nameof(MaxLength), value, 1, Validators.GetIdentifierTypeMaxLength(Type));
                }

                _maxLength = value;
            }
        }

        public bool LowerCaseOnly { get; set; }

        public IdentifierType Type { get; set; }

        public bool Optional { get; set; }

        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target == null)
            {
                // Optional only suppresses the null report; a non-null value is still validated.
                if (Optional is false)
                {
                    reports.Add(new ValidationFailureReport(ErrorMessage ?? ("Property '" + propertyName + "' can not be null"), target, propertyName));
                    return;
                }
            }
            else if (target is string s)
            {
                int? maxLength = MaxLength != -1 ? MaxLength : default(int?);

                if (!Validators.IsValidIdentifier(s, Type, LowerCaseOnly, maxLength))
                {
                    // Example: with MaxLength 20 the range is Text.Range(type minimum, 20); with
                    // MaxLength unset, the type's maximum replaces 20.
                    string formattedLengthRange = maxLength.HasValue ?
                        Text.Range(Validators.GetIdentifierTypeMinLength(Type), maxLength.Value) :
                        Text.Range(Validators.GetIdentifierTypeMinLength(Type), Validators.GetIdentifierTypeMaxLength(Type));
                    reports.Add(new ValidationFailureReport(
                        ErrorMessage ?? ("Property '" + propertyName + "' has to be " + (LowerCaseOnly ? "lowercase " : string.Empty) + "string: " + Validators.GetIdentifierTypeAllowedCharactersDescription(Type) + ", with length range " + formattedLengthRange + "."), target, propertyName));
                }
            }
        }
    }
}
