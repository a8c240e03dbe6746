using System;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Tracking;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// Default <see cref="ICultureInsensitiveProperty"/> implementation.
    /// </summary>
    public class CultureInsensitiveProperty : PropertyBase, ICultureInsensitiveProperty
    {
        /// <summary>
        /// The value of this property.
        /// </summary>
        private object _value;

        /// <summary>
        /// Tracks whether the value differs from the original value.
        /// </summary>
        private DirtyValueCalculator _dirtyValueCalculator;

        /// <summary>
        /// Gets a value indicating whether this property has been changed since it was last marked clean.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // Before StartTracking there is no calculator, so this returns false rather than
                // dereferencing null.
                if (!IsTracking)
                {
                    return false;
                }

                // Compares the current value with the original captured at StartTracking or the
                // last MarkClean.
                return _dirtyValueCalculator.IsDirty(_value);
            }
        }

        /// <summary>
        /// Creates an instance of the <see cref="CultureInsensitiveProperty"/> class with the given <paramref name="name" />
        /// and <paramref name="type" />.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="type">The type of the property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="name" /> is null or whitespace.
        /// or
        /// The specified <paramref name="type" /> is null.
        /// </exception>
        public CultureInsensitiveProperty(string name, Type type)
            : base(name, false, type)
        {
            //Nothing more to do here.
        }

        /// <summary>
        /// Creates an instance of the <see cref="CultureInsensitiveProperty"/> class with the given <paramref name="name" />
        /// and <paramref name="type" />.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="type">The type of the property.</param>
        /// <param name="value">The value of this property.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="name" /> is null or whitespace.
        /// or
        /// The specified <paramref name="type" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">The specified <paramref name="value" /> cannot be assigned to the specified <paramref name="type" />.</exception>
        public CultureInsensitiveProperty(string name, Type type, object value)
            : this(name, type)
        {
            // Goes through SetValue so the constructor value gets the same type check as later
            // assignments.
            SetValue(value);
        }

        /// <inheritdoc />
        public object GetValue()
        {
            return _value;
        }

        /// <inheritdoc />
        public T GetValue<T>()
        {
            // A null value gives default(T), for example 0 for int, instead of failing on an
            // unboxing cast.
            if (_value != null)
            {
                // This is a direct cast, not a conversion; asking for long when a boxed int is
                // stored throws InvalidCastException.
                return (T) _value;
            }

            return default(T);
        }

        /// <inheritdoc />
        public void SetValue(object value)
        {
            // Null is always accepted. Otherwise subtypes pass, so a string fits a property typed
            // as object, but an int does not fit one typed as long.
            if ((value != null) && !DataType.IsAssignableFrom(value.GetType()))
            {
                throw new ArgumentException($"Value of type '{value.GetType().Name}' cannot not be assigned to expected type of '{(DataType).Name}'.");
            }

            _value = value;
        }

        /// <inheritdoc />
        public override void StartTracking()
        {
            if (IsTracking)
            {
                // A repeat call returns here, so the original value taken at the first call is not
                // overwritten.
                return;
            }

            IsTracking = true;

            _dirtyValueCalculator = new DirtyValueCalculator();
            // The baseline is the value at the time tracking starts, so earlier SetValue calls do
            // not count as changes.
            _dirtyValueCalculator.SetOriginalValue(_value);
        }

        /// <inheritdoc />
        public override void MarkClean()
        {
            // Without tracking there is no calculator and no baseline to reset, so this does
            // nothing.
            if (IsTracking)
            {
                _dirtyValueCalculator.SetOriginalValue(_value);
            }
        }

        /// <summary>
        /// Gets a string that represents the type of this property.
        /// </summary>
        /// <returns>The name of this property type as a string.</returns>
        protected override string GetTypeName()
        {
            return nameof(CultureInsensitiveProperty);
        }
    }
}
