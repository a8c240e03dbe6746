/*
 * Holds the minimum and maximum values accepted by ImmutableLongIdBase and gives text descriptions
 * of that range.
 */
using System;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.Validation.Models
{
    public class NumericalIdSpecification
    {
        public static readonly NumericalIdSpecification Default = new NumericalIdSpecification();

        public long MinValue { get; }
        public long MaxValue { get; }

        /// <summary>
        /// The defaults run from 1 to Int64.MaxValue, so Default accepts only positive ids.
        /// </summary>
        public NumericalIdSpecification(long minValue = 1L, long maxValue = Int64.MaxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public override string ToString()
        {
            return $"Numerical id {Text.Range(MinValue, MaxValue)}";
        }

        public string GetFormatDescription()
        {
            return $"numerical id with allowed range {Text.Range(MinValue, MaxValue)}";
        }
    }
}
