using Dortenex.M.Framework.Validation.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dortenex.M.Framework.Validation
{
    /// <summary>
    /// A basic object validator that uses some of the attributes defined in this container to do the validation.
    /// </summary>
    public static class ObjectValidator
    {
        /// <summary>
        /// Validates the given object by examining the attributes defined in the Container project of this solution.
        /// </summary>
        /// <param name="obj">The object whose validity need to be examined.</param>
        /// <param name="where">Specifies the where part of the validation, basically this is a filtering mechanism for the validation attributes (Validate/Skip).</param>
        /// <returns>A collection of the validation failures (if any).</returns>
        public static ICollection<ValidationFailureReport> Validate(object obj, In where = In.Current)
        {
            // A zero value would make the Disable mask test below always pass, so every attribute
            // would run regardless of its Disable flags; it is rejected up front.
            if (where == 0)
            {
                //experimentation/protection
                throw new ArgumentException($"No way you can use '{where}' with 'where' parameter!");
            }

            var reports = new List<ValidationFailureReport>();

            // A null object yields an empty report list rather than an exception.
            if (obj != null)
            {
                var guardValidBaseType = typeof(GuardValidBaseAttribute);
                // Only public instance properties with a getter are considered; write-only
                // properties are skipped even if they carry guard attributes.
                var propertyInfos = obj.GetType().GetProperties().Where(pi => pi.CanRead);
                foreach (var propInfo in propertyInfos)
                {
                    var name = propInfo.Name;
                    // Inherited attributes are included, so guards declared on an overridden base
                    // property still apply.
                    var gvas = Attribute.GetCustomAttributes(propInfo, true);
                    if (gvas.Any()) // the property matches some custom attribute thus we should examine it
                    {
                        var getterExamined = false;
                        object target = null;

                        foreach (var gva in gvas)
                        {
                            if (gva.GetType().IsSubclassOf(guardValidBaseType) ||
                                gva.GetType().Equals(guardValidBaseType))
                            {
                                // The getter is invoked at most once per property, and only when
                                // at least one guard attribute is present, so side-effecting
                                // getters run once however many guards are stacked.
                                if (!getterExamined)
                                {
                                    // Indexers need arguments that cannot be supplied here, so a
                                    // guarded indexer stops the whole validation with an
                                    // exception.
                                    if (propInfo.GetIndexParameters().Any())
                                    {
                                        throw new InvalidOperationException("Validation can not be performed on the indexer properties, wish there was proper attribute target for that: https://docs.microsoft.com/en-us/dotnet/api/system.attributetargets?view=netstandard-2.0");
                                    }
                                    target = propInfo.GetValue(obj);
                                    getterExamined = true;
                                }

                                var gvba = (GuardValidBaseAttribute) gva;
                                // An attribute runs only when none of the flags in where are set
                                // in its Disable mask; for example Disable = Current with where =
                                // Current skips it.
                                if ((gvba.Disable & where) == 0)
                                {
                                    gvba.Validate(target, reports, name, where);
                                }
                            }
                        }
                    }
                }

                // Custom validation runs after all attribute checks, so its reports come last in
                // the list.
                if (obj is IValidatable validatable)
                {
                    validatable.Validate(reports);
                }
            }

            return reports;
        }
    }
}
