/*
 * Base for immutable numeric ids whose derived type supplies an allowed range through
 * Specification. The constructor rejects values outside that range. Equality, hashing, ordering
 * and the operators all use the long Value, and a null value sorts before any id.
 */
using System;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.Validation.Models
{
    public abstract class ImmutableLongIdBase<T> : IEquatable<T>, IComparable, IComparable<T> where T : ImmutableLongIdBase<T>
    {
        /// <summary>
        /// The base constructor reads this before the derived constructor body runs, so an override
        /// must not rely on fields that constructor sets; a null result is rejected.
        /// </summary>
        public abstract NumericalIdSpecification Specification { get; }
        public long Value { get; }

        public ImmutableLongIdBase(long id)
        {
            var numericalIdSpecification = Specification;

            Guard.NotNull(nameof(Specification), numericalIdSpecification);
            // With NumericalIdSpecification.Default, 0 and negative ids fall below MinValue 1.
            Guard.InRange(nameof(id), id, numericalIdSpecification.MinValue, numericalIdSpecification.MaxValue);

            Value = id;
        }

        public override string ToString()
        {
            // An id of 42 prints as "[42]".
            return $"[{Value}]";
        }

        public override bool Equals(object obj)
        {
            return obj is T other && Equals(other);
        }

        public bool Equals(T other)
        {
            if(other is null)
            {
                return false;
            }

            // Only the number is compared, so two T instances that both hold 7 are equal.
            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            if(obj is null)
            {
                // A null argument sorts first, so any id compares greater than null.
                return 1;
            }

            if(!(obj is T other))
            {
                throw new ArgumentException("Argument obj to compare this instance to has to be of type T", nameof(obj));
            }

            return CompareTo(other);
        }

        public int CompareTo(T other)
        {
            if(other is null)
            {
                return 1;
            }

            // The order is numeric, so 9 comes before 10, unlike a text sort.
            return Value.CompareTo(other.Value);
        }

        /// <summary>
        /// The object overloads go through Equals(object), so a value that is not a T is never
        /// equal. Two null operands compare equal.
        /// </summary>
        public static bool operator ==(ImmutableLongIdBase<T> one, object other)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(ImmutableLongIdBase<T> one, object other)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !(other is null);
        }

        public static bool operator ==(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !( other is null );
        }

        public static bool operator ==(object other, ImmutableLongIdBase<T> one)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(object other, ImmutableLongIdBase<T> one)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !( other is null );
        }

        public static bool operator >(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(one is null)
            {
                // With one null, the result comes from other.CompareTo(null), which is 1, so null
                // is less than any id.
                return !( other is null ) && other.CompareTo(one) < 0;
            }

            return one.CompareTo(other) > 0;
        }

        public static bool operator >=(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(one is null)
            {
                return other is null || !( other.CompareTo(one) > 0 );
            }

            return one.CompareTo(other) >= 0;
        }

        public static bool operator <(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(one is null)
            {
                return !( other is null ) && other.CompareTo(one) > 0;
            }

            return one.CompareTo(other) < 0;
        }

        public static bool operator <=(ImmutableLongIdBase<T> one, ImmutableLongIdBase<T> other)
        {
            if(one is null)
            {
                return other is null || !( other.CompareTo(one) < 0 );
            }

            return one.CompareTo(other) <= 0;
        }
    }
}
