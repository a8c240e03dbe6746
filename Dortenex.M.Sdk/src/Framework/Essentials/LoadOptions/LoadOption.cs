namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents options to load related objects or not.
    /// </summary>
    public enum LoadOption
    {
        /// <summary>
        /// No objects will be loaded.
        /// </summary>
        None,

        /// <summary>
        /// Default objects will be loaded.
        /// </summary>
        Default,

        /// <summary>
        /// Custom objects will be loaded.
        /// </summary>
        Custom,

        /// <summary>
        /// All available objects will be loaded.
        /// </summary>
        All
    }
}
