using Dortenex.M.Sdk.Contracts.DirtyTracking;
using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a culture sensitive property.
    /// </summary>
    public interface ICultureSensitiveProperty : IProperty, ICultureSensitiveDirtyTracking
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        object GetValue(CultureInfo culture);

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        T GetValue<T>(CultureInfo culture);

        /// <summary>
        /// Gets all values mapped to their culture.
        /// </summary>
        IDictionary<CultureInfo, object> GetValues();

        /// <summary>
        /// Gets all values mapped to their culture.
        /// </summary>
        IDictionary<CultureInfo, T> GetValues<T>();

        /// <summary>
        /// Gets the values of the specified cultures mapped to their respective culture. If no cultures or null is specified,
        /// all values will be returned mapped to their culture.
        /// </summary>
        IDictionary<CultureInfo, T> GetValues<T>(IEnumerable<CultureInfo> cultures);

        /// <summary>
        /// Gets the available cultures.
        /// </summary>
        IList<CultureInfo> GetCultures();

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        /// <param name="value">The value.</param>
        void SetValue(CultureInfo culture, object value);
    }
}
