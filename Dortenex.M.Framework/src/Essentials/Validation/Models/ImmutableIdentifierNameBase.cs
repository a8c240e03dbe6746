/*
 * Base for immutable, validated identifier names whose derived type supplies the rules through
 * Specification. The constructor checks the name against those rules and stores it. When the rules
 * are case-insensitive, it also keeps a lowercased form, PortableValue. Equality, hashing,
 * ordering and every operator go through PortableValue with ordinal comparison, so they all agree.
 * A null value sorts before any name.
 */
using System;
using Dortenex.M.Framework.Utilities;
using Dortenex.M.Framework.Validation;

namespace Dortenex.M.Framework.Essentials.Validation.Models
{
    public abstract class ImmutableIdentifierNameBase<T> : IImmutableIdentifierName, IEquatable<T>, IComparable, IComparable<T> where T : ImmutableIdentifierNameBase<T>
    {
        /// <summary>
        /// The base constructor reads this before the derived constructor body runs, so an override
        /// must not depend on fields that constructor sets; a null result is rejected.
        /// </summary>
        public abstract IdentifierNameSpecification Specification { get; }

        private string PortableValue { get; }
        public string Value { get; }
        public bool IsInternal => Validators.IsInternal(Value);
        /// <summary>
        /// The base constructor also reads this; an override that returns false keeps the strings
        /// un-interned.
        /// </summary>
        protected virtual bool InternValues { get; } = true;
        
        public ImmutableIdentifierNameBase(string name)
        {
            var identifierNameSpecification = Specification;

            Guard.NotNull(nameof(Specification), identifierNameSpecification);

            Guard.AgainstInvalidIdentifier(nameof(name), name, identifierNameSpecification.IdentifierType, identifierNameSpecification.LowerCaseOnly, identifierNameSpecification.MaxLength);

            Value = InternValues ? string.Intern(name) : name;
            // Example: with CaseSensitive false, "OrderId" keeps Value "OrderId" but gets
            // PortableValue "orderid". When the rules are case-sensitive, PortableValue equals
            // Value.
            PortableValue = identifierNameSpecification.CaseSensitive ? ( InternValues ? string.Intern(name) : name ) : ( InternValues ? string.Intern(name.ToLowerInvariant()) : name.ToLowerInvariant() );
        }

        public override string ToString()
        {
            // Shows the folded form, not Value, for example name: 'orderid'.
            return $"name: '{PortableValue}'";
        }
        
        public string ToPortableString()
        {
            return PortableValue;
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

            // Equality and GetHashCode both use PortableValue, so under case-insensitive rules
            // "OrderId" and "orderid" are equal and hash the same.
            return PortableValue.Equals(other.PortableValue, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // String hash codes can differ between process runs on .NET Core, so this value is not
            // suitable for storing.
            return PortableValue.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            if(obj is null)
            {
                // A null argument sorts first, so any name compares greater than null.
                return 1;
            }

            if(!( obj is T other ))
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

            // Ordinal order goes by UTF-16 code units, so in case-sensitive names "Zeta" sorts
            // before "alpha", because 'Z' is below 'a'.
            return string.Compare(PortableValue, other.PortableValue, StringComparison.Ordinal);
        }

        /// <summary>
        /// The object overloads route through Equals(object), so comparing with a value that is not
        /// a T gives false. Two null operands compare equal.
        /// </summary>
        public static bool operator ==(ImmutableIdentifierNameBase<T> one, object other)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(ImmutableIdentifierNameBase<T> one, object other)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !( other is null );
        }

        public static bool operator ==(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !( other is null );
        }

        public static bool operator ==(object other, ImmutableIdentifierNameBase<T> one)
        {
            if(!(one is null))
            {
                return one.Equals(other);
            }

            return other is null;
        }

        public static bool operator !=(object other, ImmutableIdentifierNameBase<T> one)
        {
            if(!(one is null))
            {
                return !( one.Equals(other) );
            }

            return !( other is null );
        }

        public static bool operator >(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(one is null)
            {
                // With one null, the result comes from other.CompareTo(null), which is 1. So null
                // > x and null >= x are false, while null < x and null <= x are true, keeping null
                // below every name.
                return !(other is null) && other.CompareTo(one) < 0;
            }

            return one.CompareTo(other) > 0;
        }

        public static bool operator >=(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(one is null)
            {
                return other is null || !( other.CompareTo(one) > 0 );
            }

            return one.CompareTo(other) >= 0;
        }

        public static bool operator <(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(one is null)
            {
                return !(other is null) && other.CompareTo(one) > 0;
            }

            return one.CompareTo(other) < 0;
        }

        public static bool operator <=(ImmutableIdentifierNameBase<T> one, ImmutableIdentifierNameBase<T> other)
        {
            if(one is null)
            {
                return other is null || !( other.CompareTo(one) < 0 );
            }

            return one.CompareTo(other) <= 0;
        }
    }
}
