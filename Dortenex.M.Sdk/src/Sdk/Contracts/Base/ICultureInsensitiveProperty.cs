namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a culture insensitive property.
    /// </summary>
    public interface ICultureInsensitiveProperty : IProperty
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        object GetValue();

        /// <summary>
        /// Gets the typed value.
        /// </summary>
        T GetValue<T>();

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetValue(object value);
    }
}
