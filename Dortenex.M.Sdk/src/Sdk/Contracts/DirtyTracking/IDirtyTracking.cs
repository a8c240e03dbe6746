namespace Dortenex.M.Sdk.Contracts.DirtyTracking
{
    /// <summary>
    /// Represents an object that tracks object state changes.
    /// </summary>
    public interface IDirtyTracking
    {
        /// <summary>
        /// Gets a value indicating whether the object is tracking changes.
        /// </summary>
        bool IsTracking { get; }

        /// <summary>
        /// Gets a value indicating whether the object is dirty.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Start tracking object changes.
        /// </summary>
        void StartTracking();

        /// <summary>
        /// Marks the object as clean.
        /// </summary>
        void MarkClean();
    }
}
