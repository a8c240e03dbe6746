/*
 * Validates every element of an enumerable property as an object in its own right. Each element
 * goes to ObjectValidator.Validate with the same where value, and each returned report is copied
 * into reports. Null or non-enumerable targets add nothing.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using System.Collections;
    using System.Collections.Generic;

    public class GuardValidCollectionAttribute : GuardValidBaseAttribute
    {
        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target is IEnumerable enumerable)
            {
                foreach (var item in enumerable)
                {
                    var subReports = ObjectValidator.Validate(item, where);
                    foreach (var r in subReports)
                    {
                        reports.Add(r);
                    }
                }
            }
        }
    }
}
