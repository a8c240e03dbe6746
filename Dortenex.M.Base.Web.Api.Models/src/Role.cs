namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The role.
    /// </summary>
    public enum Role
    {
        /// <summary>
        /// The parent role.
        /// </summary>
        Parent,

        /// <summary>
        /// The child role.
        /// </summary>
        Child
    }
}
