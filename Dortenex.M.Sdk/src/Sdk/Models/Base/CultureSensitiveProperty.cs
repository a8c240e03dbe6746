/*
 * Holds one property value per culture, keyed by CultureInfo, and only accepts cultures from the
 * set of loaded cultures given at construction. Every read and write of a single culture first
 * rejects null or invariant cultures, then checks that the culture is loaded. Typed reads cast the
 * stored object and map null to default(T). After StartTracking, each loaded culture gets a
 * DirtyValueCalculator that holds its original value; IsDirty and GetDirtyCultures compare the
 * current values against these, and MarkClean resets the originals.
 */
namespace Dortenex.M.Sdk.Models.Base
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Dortenex.M.Sdk.Contracts.Base;
    using Dortenex.M.Sdk.Exceptions;
    using Dortenex.M.Sdk.Models.Tracking;
    using Dortenex.M.Sdk.Utilities;
    
    public class CultureSensitiveProperty : PropertyBase, ICultureSensitiveProperty
    {
        /// <summary>
        /// The cultures a value may be read or written for; the set passed in is kept as given, not
        /// copied.
        /// </summary>
        private readonly ISet<CultureInfo> _loadedCultures;
        /// <summary>
        /// Only cultures that have been set appear here, and a culture can be stored with a null
        /// value.
        /// </summary>
        private readonly IDictionary<CultureInfo, object> _values;

        /// <summary>
        /// The chained constructor runs first, so _loadedCultures is assigned before SetValue
        /// checks each key; any key that is not loaded makes SetValue throw ArgumentException.
        /// </summary>
        public CultureSensitiveProperty(string name, Type type, ISet<CultureInfo> loadedCultures, IDictionary<CultureInfo, object> values) : this(name, type, loadedCultures)
        {
            SdkGuard.NotNull(nameof(values), values);

            foreach (var pair in values)
            {
                SetValue(pair.Key, pair.Value);
            }
        }

        public CultureSensitiveProperty(string name, Type type, ISet<CultureInfo> loadedCultures) : base(name, true, type)
        {
            SdkGuard.NotNullOrInvariantCultureEach(nameof(loadedCultures), loadedCultures);
            SdkGuard.NotNullOrEmptyCollection(nameof(loadedCultures), loadedCultures);

            _values = new Dictionary<CultureInfo, object>();
            _loadedCultures = loadedCultures;
        }
        
        /// <summary>
        /// A loaded culture with no stored value returns null, while an unloaded culture throws.
        /// </summary>
        public object GetValue(CultureInfo culture)
        {
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);
            CultureMustBeLoaded(culture);

            if (_values.TryGetValue(culture, out var value))
            {
                return value;
            }

            return null;
        }

        public T GetValue<T>(CultureInfo culture)
        {
            var value = GetValue(culture);

            if (value == null)
            {
                // A missing or null value gives default(T), for example 0 when T is int.
                return default(T);
            }
            else
            {
                return (T)value;
            }
        }

        public IDictionary<CultureInfo, T> GetValues<T>()
        {
            var output = new Dictionary<CultureInfo, T>(_values.Count);

            foreach (var pair in _values)
            {
                T value;

                if (pair.Value != null)
                {
                    value = (T)pair.Value;
                }
                else
                {
                    value = default(T);
                }

                output.Add(pair.Key, value);
            }

            return output;
        }

        /// <summary>
        /// Every requested culture is checked as loaded before anything is copied, so one bad
        /// culture throws without a partial result.
        /// </summary>
        public IDictionary<CultureInfo, T> GetValues<T>(IEnumerable<CultureInfo> cultures)
        {
            SdkGuard.NotNullOrInvariantCultureEach(nameof(cultures), cultures);
            CulturesMustBeLoaded(cultures);

            var values = GetValues();

            var output = new Dictionary<CultureInfo, T>(values.Count);

            foreach (var culture in cultures)
            {
                // Cultures with no stored value are left out of the output. A culture listed twice
                // that has a value makes Add throw on the duplicate key.
                if (values.TryGetValue(culture, out var temp))
                {
                    T value;

                    if (temp != null)
                    {
                        value = (T)temp;
                    }
                    else
                    {
                        value = default(T);
                    }

                    output.Add(culture, value);
                }
            }

            return output;
        }

        public void SetValue(CultureInfo culture, object value)
        {
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);
            CultureMustBeLoaded(culture);
            
            _values[culture] = value;
        }

        public IDictionary<CultureInfo, object> GetValues()
        {
            // Returns a new dictionary, so callers cannot add or remove entries in _values through
            // it.
            return _values.ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Lists only cultures that have a stored value, not every loaded culture.
        /// </summary>
        public IList<CultureInfo> GetCultures()
        {
            return GetValues().Keys.ToList();
        }

        protected override string GetTypeName() => "CultureSensitiveProperty";

        private void CultureMustBeLoaded(CultureInfo culture)
        {
            if (_loadedCultures.Contains(culture))
            {
                return;
            }

            throw new ArgumentException($"Culture '{culture.Name}' was not loaded.");
        }

        private void CulturesMustBeLoaded(IEnumerable<CultureInfo> cultures)
        {
            foreach (var culture in cultures)
            {
                CultureMustBeLoaded(culture);
            }
        }

        #region IDirtyTracking
        public override bool IsDirty
        {
            get
            {
                if (!IsTracking)
                {
                    return false;
                }

                // Only stored cultures are compared. After StartTracking every loaded culture has
                // a calculator, and SetValue admits only loaded cultures, so the indexer finds an
                // entry for each key.
                foreach (var pair in _values)
                {
                    var culture = pair.Key;
                    var value = pair.Value;

                    if (_dirtyValueCalculators[culture].IsDirty(value))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        private IDictionary<CultureInfo, DirtyValueCalculator> _dirtyValueCalculators;

        public IList<CultureInfo> GetDirtyCultures()
        {
            if (!IsTracking)
            {
                return new List<CultureInfo>();
            }

            var cultures = new List<CultureInfo>(_values.Count);

            foreach (var pair in _values)
            {
                var culture = pair.Key;
                var value = pair.Value;

                if (_dirtyValueCalculators[culture].IsDirty(value))
                {
                    cultures.Add(culture);
                }
            }

            return cultures;
        }

        /// <summary>
        /// Calling this again while tracking returns early, so the originals captured the first
        /// time are kept.
        /// </summary>
        public override void StartTracking()
        {
            if (IsTracking)
            {
                return;
            }

            IsTracking = true;
            _dirtyValueCalculators = new Dictionary<CultureInfo, DirtyValueCalculator>();
            foreach (var culture in _loadedCultures)
            {
                var dirtyValueCalculator = new DirtyValueCalculator();
                
                if (_values.TryGetValue(culture, out var value))
                {
                    dirtyValueCalculator.SetOriginalValue(value);
                }
                else
                {
                    // A loaded culture with no value yet gets null as its original, so it can be
                    // compared once a value is set.
                    dirtyValueCalculator.SetOriginalValue(null);
                }
                
                _dirtyValueCalculators[culture] = dirtyValueCalculator;
            }
        }

        /// <summary>
        /// Makes each loaded culture's current value, or null, its new original, so later
        /// comparisons start from here; it does nothing when tracking has not started.
        /// </summary>
        public override void MarkClean()
        {
            if (IsTracking)
            {
                foreach (var culture in _loadedCultures)
                {
                    var dirtyValueCalculator = _dirtyValueCalculators[culture];

                    if (_values.TryGetValue(culture, out var value))
                    {
                        dirtyValueCalculator.SetOriginalValue(value);
                    }
                    else
                    {
                        dirtyValueCalculator.SetOriginalValue(null);
                    }
                }
            }
        }
        #endregion
    }
}
