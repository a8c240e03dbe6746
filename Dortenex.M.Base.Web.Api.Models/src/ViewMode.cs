namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The view mode.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// Basic.
        /// </summary>
        Basic,

        /// <summary>
        /// Extended.
        /// </summary>
        Extended
    }
}
