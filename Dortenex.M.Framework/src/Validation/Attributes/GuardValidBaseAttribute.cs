/*
 * Base for the guard attributes: AllowMultiple lets several guards stack on one property, and the
 * default Validate adds no reports until a subclass overrides it.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using System;
    using System.Collections.Generic;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class GuardValidBaseAttribute : Attribute
    {
        public string ErrorMessage { get; set; }

        public In Disable { get; set; }

        public virtual void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current) { }
    }
}
