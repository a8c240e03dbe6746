namespace Dortenex.M.Framework.Utilities
{
    using System;
    using System.Collections.Generic;

    public static class DictionaryExtensions
    {
        /// <summary>
        /// A missing key returns defaultValue. A null key is passed straight to TryGetValue.
        /// </summary>
        public static TValue GetKeyValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            Guard.NotNull(nameof(dictionary), dictionary);

            if (!dictionary.TryGetValue(key, out TValue value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Get a value for a key to a dictionary. If the key isn't there then a given default value will be returned
        /// </summary>
        public static TValue GetKeyValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            // Wraps the dictionary so the read-only overload can be reused. The ReadOnlyDictionary
            // constructor throws on null.
            var readOnlyWrapper = new System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>(dictionary);
            // StaticCast forces the IReadOnlyDictionary overload to be chosen, avoiding recursion
            // into this one.
            return readOnlyWrapper.StaticCast<IReadOnlyDictionary<TKey, TValue>>().GetKeyValueOrDefault(key, defaultValue);
        }

        /// <summary>
        /// Get a value for a key to a Dictionary. If the key isn't there then a given default value will be returned
        /// </summary>
        public static TValue GetKeyValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) => dictionary.StaticCast<IReadOnlyDictionary<TKey, TValue>>().GetKeyValueOrDefault(key, defaultValue);

        /// <summary>
        /// Gets the value associated with the specified key. If key is not there in the dictionary, value is creating using valueFactory function.
        /// This operation is not atomic. valueFactory can be called multiple times.
        /// </summary>
        /// <param name="valueFactory">Factory delegate to create value of type TValue if key is not found</param>
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueFactory)
        {
            Guard.NotNull(nameof(dictionary), dictionary);

            // The factory is not called when the key exists. Add throws if the factory itself
            // added the same key.
            if (!dictionary.TryGetValue(key, out var value))
            {
                value = valueFactory();
                dictionary.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// Extends one dictionary with another, overwriting any values already there and returning the extended dictionary so calls can be chained
        /// </summary>
        public static IDictionary<TKey, TValue> Extend<TKey, TValue>(this IDictionary<TKey, TValue> destination, IDictionary<TKey, TValue> source)
        {
            Guard.NotNull(nameof(destination), destination);
            Guard.NotNull(nameof(source), source);

            foreach (var kvp in source)
            {
                // The indexer overwrites existing keys, so the source wins on duplicates.
                destination[kvp.Key] = kvp.Value;
            }

            return destination;
        }

        /// <summary>
        /// Add a new key/value pair if that key isn't already present
        /// </summary>
        /// <returns>bool indicating whether the value was added or not</returns>
        public static bool AddIfNotExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // The lambda captures value, so both overloads share one implementation.
            return dictionary.AddIfNotExists(key, (k) => value);
        }

        /// <summary>
        /// Add a new key/value pair if that key isn't already present
        /// </summary>
        /// <returns>bool indicating whether the new value was added or not</returns>
        public static bool AddIfNotExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
        {
            // A null key throws here, before ContainsKey is reached.
            Guard.NotNull(nameof(dictionary), dictionary);
            Guard.NotNull(nameof(key), key);
            Guard.NotNull(nameof(valueFactory), valueFactory);

            bool valueAdded = false;
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, valueFactory(key));
                valueAdded = true;
            }

            return valueAdded;
        }

        /// <summary>
        /// Identity function whose type argument fixes the static type of its result, used to pick
        /// an overload.
        /// </summary>
        public static T StaticCast<T>(this T o) => o;
    }
}
