namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents the available variable types.
    /// </summary>
    public enum TemplateVariableType
    {
        /// <summary>
        /// Represents a string.
        /// </summary>
        String,

        /// <summary>
        /// Defines a signed integer.
        /// </summary>
        Long,

        /// <summary>
        /// Defines a string with html markings as described by HTML.
        /// </summary>
        Html,

        /// <summary>
        /// Defines a date time should be represented in a human readable format.
        /// </summary>
        DateTime,

        /// <summary>
        /// Object.
        /// </summary>
        Object,

        /// <summary>
        /// Array.
        /// </summary>
        Array
    }
}
