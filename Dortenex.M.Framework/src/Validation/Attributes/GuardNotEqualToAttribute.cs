using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// The validation attribute that should be applied to attributes that should avoid to have any of the given values.
    /// </summary>
    public class GuardNotEqualToAttribute : GuardValidBaseAttribute
    {
        private readonly object[] values;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuardNotEqualToAttribute"/> class.
        /// </summary>
        /// <param name="value">The value used to validate the object (property) it is applied to.</param>
        public GuardNotEqualToAttribute(params object[] value)
        {
            values = value.ToArray();
        }

        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>.
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // Compares the whole value with default equality, so a boxed int never equals a
            // configured long; a null value matches only when null is among the values.
            if (values.Contains(target))
            {
                reports.Add(new ValidationFailureReport(ErrorMessageString(propertyName), target, propertyName));
            }
        }

        private string ErrorMessageString(string propertyName)
        {
            if (string.IsNullOrEmpty(ErrorMessage))
            {
                // A null among the configured values is shown as empty quotes.
                var targets = string.Join(", ", values.Select(v => $"'{v?.ToString()}'"));
                return $"Property '{propertyName}' cannot be equal to any of: {targets}.";
            }

            return ErrorMessage;
        }
    }
}
