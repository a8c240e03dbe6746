namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the string content type.
    /// </summary>
    public enum StringContentType
    {
        /// <summary>
        /// No direct HTML rendering.
        /// No standard formatting is done.
        /// Suitable for URLs etc.
        /// </summary>
        SingleLine,

        /// <summary>
        /// No direct HTML rendering.
        /// The text can span multiple lines.
        /// </summary>
        MultiLine,

        /// <summary>
        /// Use our M.TextEditor to create correct format.
        /// This field keeps all of the HTML tags as defined by the WYSIWYG HTML editor.
        /// </summary>
        Html,

        /// <summary>
        /// Any content.
        /// Example usage: this can contain JavaScript, etc.
        /// For internal use only.
        /// If it is user input, it requires elevated access for save.
        /// </summary>
        Code
    }
}
