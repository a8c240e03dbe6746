namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Type used to modify a saved selection.
    /// </summary>
    public enum SavedSelectionModifyType
    {
        /// <summary>
        /// The add.
        /// </summary>
        Add,

        /// <summary>
        /// The remove.
        /// </summary>
        Remove
    }
}
