using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// A validation attribute for collections that should not contain the given exact values.
    /// If applied to non collection inputs, the validation always succeeds.
    /// </summary>
    public class GuardExcludesAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// Items are compared with the default equality of object, so a boxed int 1 does not match
        /// a long 1L.
        /// </summary>
        private readonly object[] values;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuardExcludesAttribute"/> class.
        /// </summary>
        /// <param name="value">The value used to validate the object (property) it is applied to.</param>
        public GuardExcludesAttribute(params object[] value)
        {
            // A copy keeps the attribute independent of the array passed to the constructor.
            values = value.ToArray();
        }

        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // Strings are IEnumerable too, so for a string each character is checked against the
            // values.
            if (target is IEnumerable enumerable)
            {
                foreach (var e in enumerable)
                {
                    // One report is added per matching element, so a collection holding two
                    // excluded items gives two reports.
                    if (values.Contains(e))
                    {
                        reports.Add(new ValidationFailureReport(ErrorMessageString(propertyName), target, propertyName));
                    }
                }
            }
        }

        private string ErrorMessageString(string propertyName)
        {
            if (string.IsNullOrEmpty(ErrorMessage))
            {
                // Calls ToString on each value; a null among the configured values is shown as
                // empty quotes when no custom message is set.
                var targets = string.Join(", ", values.Select(v => $"'{v?.ToString()}'"));
                return $"Property '{propertyName}' cannot contain any of: {targets}.";
            }

            return ErrorMessage;
        }
    }
}
