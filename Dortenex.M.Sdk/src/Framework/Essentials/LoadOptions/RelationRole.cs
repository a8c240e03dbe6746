namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Represents a relation role when loading entities.
    /// </summary>
    public enum RelationRole
    {
        /// <summary>
        /// Entities with the Parent relation role will be loaded.
        /// </summary>
        Parent,

        /// <summary>
        /// Entities with the Child relation role will be loaded.
        /// </summary>
        Child
    }
}
