/*
 * Validates a non-null property value as a nested object with ObjectValidator.Validate, forwarding
 * where. The returned reports are merged into reports through Extend, and a null value adds
 * nothing.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using Dortenex.M.Framework.Utilities;
    using System.Collections.Generic;

    public class GuardValidObjectAttribute : GuardValidBaseAttribute
    {
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target != null)
            {
                var subReports = ObjectValidator.Validate(target, where);
                reports.Extend(subReports);
            }
        }
    }
}
