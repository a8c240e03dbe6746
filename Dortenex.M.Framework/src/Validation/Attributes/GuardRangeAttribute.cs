/*
 * Range check for a property value: Validate reduces the target to a long and tests it against
 * bounds whose inclusiveness is set for each end separately. Strings count as their length, other
 * enumerables as their element count, and integral types as their numeric value. Null targets
 * produce no report. A type that cannot be reduced surfaces as InvalidOperationException rather
 * than as a report.
 */
namespace Dortenex.M.Framework.Validation.Attributes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class GuardRangeAttribute : GuardValidBaseAttribute
    {
        private readonly long lowerBound;
        private readonly long upperBound = 1;
        private readonly bool includeLower = true;
        private readonly bool includeUpper = true;

        /// <summary>
        /// The defaults give an inclusive range over all of long, so only the bounds a caller sets
        /// narrow it.
        /// </summary>
        public GuardRangeAttribute(long lowerBound = long.MinValue, long upperBound = long.MaxValue, bool includeLower = true, bool includeUpper = true)
        {
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
            this.includeLower = includeLower;
            this.includeUpper = includeUpper;
        }

        public override void Validate(object target, ICollection<ValidationFailureReport> reports, string propertyName = null, In where = In.Current)
        {
            if (target != null)
            {
                try
                {
                    long value = 0;
                    bool normalizationLost = false;

                    // normalize values for comparison
                    if (target is string s)
                    {
                        // Checked before IEnumerable so the length is read directly instead of by
                        // enumerating chars.
                        value = s.Length;
                    }
                    else if (target is IEnumerable enumerable)
                    {
                        // Counts by walking the entire sequence.
                        foreach (var _ in enumerable)
                        {
                            value++;
                        }
                    }
                    else if (target is sbyte sByte)
                    {
                        value = sByte;
                    }
                    else if (target is byte uByte)
                    {
                        value = uByte;
                    }
                    else if (target is short s16)
                    {
                        value = s16;
                    }
                    else if (target is ushort uShort16)
                    {
                        value = uShort16;
                    }
                    else if (target is int s32)
                    {
                        value = s32;
                    }
                    else if (target is uint uInt32)
                    {
                        value = uInt32;
                    }
                    else if (target is long s64)
                    {
                        value = s64;
                    }
                    else if (target is ulong uInt64)
                    {
                        // A ulong above long.MaxValue is clamped and flagged, and the flag fails
                        // validation whatever the bounds are.
                        if (uInt64 > long.MaxValue)
                        {
                            value = long.MaxValue;
                            normalizationLost = true;
                        }
                        else
                        {
                            value = (long)uInt64;
                        }
                    }
                    else
                    {
                        // Any other boxed type, such as double or decimal, throws
                        // InvalidCastException here, and the catch below rewraps it.
                        long? nullableLong = (long?)target;
                        value = nullableLong.Value;
                    }

                    // Inclusive ends fail only strictly outside the bound; exclusive ends also
                    // fail on equality. Example: with bounds 1 and 10 and includeUpper false, a
                    // value of 10 fails and the message shows [1, 10).
                    if (normalizationLost || ((includeLower ? (value < lowerBound) : (value <= lowerBound)) || (includeUpper ? (upperBound < value) : (upperBound <= value))))
                    {
                        string lowerBrace = includeLower ? "[" : "(";
                        string upperBrace = includeUpper ? "]" : ")";

                        reports.Add(new ValidationFailureReport(
                            ErrorMessage ?? ("Property '" + propertyName + "' must be " + $"in range {lowerBrace}{lowerBound}, {upperBound}{upperBrace}"), target, propertyName));
                    }
                }
                catch (Exception e)
                {
                    // Wraps any failure inside the try, including cast errors and exceptions
                    // thrown while enumerating the target.
                    throw new InvalidOperationException("Type '" + target.GetType().Name + "' can not be used with GuardRangeAttribute", e);
                }
            }
        }
    }
}
