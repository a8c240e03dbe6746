using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Factories
{
    /// <summary>
    /// A factory for creating M Properties.
    /// </summary>
    public static class PropertyFactory
    {
        /// <summary>
        /// Creates instances of <see cref="IProperty"/> based on the supplied <see cref="IPropertyDefinition"/> enumerable.
        /// </summary>
        /// <param name="definitions">The enumerable of the definitions.</param>
        /// <param name="cultures">The supported cultures.</param>
        /// <returns>A list of properties.</returns>
        public static IList<IProperty> CreateProperties(
            IEnumerable<IPropertyDefinition> definitions,
            HashSet<CultureInfo> cultures = null)
        {
            // Null definitions yield an empty, read-only array rather than an exception.
            if (definitions == null)
            {
                return Array.Empty<IProperty>();
            }

            // Count() enumerates the definitions once before the loop, so the sequence is walked
            // twice.
            var properties = new List<IProperty>(definitions.Count());
            // Null and empty culture sets are treated alike: no culture-sensitive property is
            // created.
            var assignCultures = cultures != null && cultures.Count > 0;
            foreach (var definition in definitions)
            {
                if (definition.IsMultiLanguage)
                {
                    // Without cultures a multi-language property is skipped silently, so the
                    // result can hold fewer items than there are definitions.
                    if (assignCultures)
                    {
                        var sensitiveProperty = CreateCultureSensitiveProperty(definition, cultures);
                        properties.Add(sensitiveProperty);
                    }
                }
                else
                {
                    var insensitiveProperty = CreateCultureInSensitiveProperty(definition);

                    properties.Add(insensitiveProperty);
                }
            }

            return properties;
        }

        /// <summary>
        /// Creates a culture-sensitive property.
        /// </summary>
        /// <param name="definition">The property definition.</param>
        /// <param name="cultures">The supported cultures.</param>
        /// <exception cref="ArgumentException">When the default culture is not supported by the property.</exception>
        /// <returns>The property.</returns>
        public static ICultureSensitiveProperty CreateCultureSensitiveProperty(IPropertyDefinition definition, HashSet<CultureInfo> cultures)
        {
            SdkGuard.NotNull(nameof(definition), definition);
            // Rejects a null set and any null or invariant culture inside it.
            SdkGuard.NotNullOrInvariantCultureEach(nameof(cultures), cultures);

            // Guards direct callers; CreateProperties already routes only multi-language
            // definitions here.
            if (!definition.IsMultiLanguage)
            {
                throw new ArgumentException($"Property with name '{definition.Name}' is not culture sensitive.");
            }

            var dataType = GetDataType(definition);

            return new Base.CultureSensitiveProperty(definition.Name, dataType, cultures);
        }

        /// <summary>
        /// Creates a culture insensitive property.
        /// </summary>
        /// <param name="definition">The property definition.</param>
        /// <exception cref="ArgumentException">When the property is multi-language.</exception>
        /// <returns>The property.</returns>
        public static ICultureInsensitiveProperty CreateCultureInSensitiveProperty(IPropertyDefinition definition)
        {
            SdkGuard.NotNull(nameof(definition), definition);

            if (definition.IsMultiLanguage)
            {
                throw new ArgumentException($"Property with name '{definition.Name}' is culture sensitive.");
            }

            var dataType = GetDataType(definition);

            return new CultureInsensitiveProperty(definition.Name, dataType);
        }

        /// <summary>
        /// Multi-value definitions store an array of the element type, e.g. a multi-value string
        /// becomes string[].
        /// </summary>
        private static Type GetDataType(IPropertyDefinition definition) =>
            definition.IsMultiValue ? definition.DataType.MakeArrayType() : definition.DataType;
    }
}
