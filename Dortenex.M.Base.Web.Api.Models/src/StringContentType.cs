namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The types of content a string property can hold.
    /// </summary>
    public enum StringContentType
    {
        /// <summary>
        /// The single line string.
        /// </summary>
        SingleLine,

        /// <summary>
        /// The multi line string.
        /// </summary>
        MultiLine,

        /// <summary>
        /// The html string.
        /// </summary>
        Html,

        /// <summary>
        /// The code string.
        /// </summary>
        Code
    }
}
