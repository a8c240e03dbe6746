namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The type of a saved selection.
    /// </summary>
    public enum SavedSelectionType
    {
        /// <summary>
        /// Personal selections are visible to your session only.
        /// </summary>
        Personal,

        /// <summary>
        /// Shared by me selections are visible to other users.
        /// </summary>
        SharedByMe,

        /// <summary>
        /// Shared with me.
        /// </summary>
        SharedWithMe,

        /// <summary>
        /// Represents both personal and selections shared by me.
        /// </summary>
        My,

        /// <summary>
        /// Represents both shared with me and selections shared by me.
        /// </summary>
        CanCollaborate,

        /// <summary>
        /// My + SharedWithMe
        /// </summary>
        All
    }
}
