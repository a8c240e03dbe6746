using System.Collections;
using System.Collections.Generic;

namespace Dortenex.M.Framework.Validation.Attributes
{
    /// <summary>
    /// A validation attribute checking null elements
    /// </summary>
    /// <remarks>Can be disabled with <see cref="GuardValidBaseAttribute.Disable"/> when an extra validation required for values in some case.</remarks>
    public class GuardNotNullAttribute : GuardValidBaseAttribute
    {
        /// <summary>
        /// See <see cref="GuardValidBaseAttribute.Validate"/>
        /// </summary>
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            // Only the property itself is checked; null elements inside a collection need the
            // each-element guard.
            if (target == null)
            {
                reports.Add(new ValidationFailureReport(ErrorMessage ?? $"Property '{propertyName}' can not be null", target, propertyName));
            }
        }
    }
}
