namespace Dortenex.M.Framework.Essentials.DirtyTracking
{
    /// <summary>
    /// Tracks changes by comparing hash codes, so two different values with equal hashes are not
    /// reported as dirty.
    /// </summary>
    public class PrimitiveDirtyTracker
    {
        /// <summary>
        /// Stays 0 until StartTracking runs, so before then a null Value reads as clean.
        /// </summary>
        private int _originalHash;

        /// <summary>
        /// Gets the value to be tracked.
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; set; }

        /// <summary>
        /// Will return true if the tracked value is different than the tracked value when <see cref="StartTracking"/> was invoked.
        /// </summary>
        public bool IsDirty => GetValueHashCode() != _originalHash;

        /// <summary>
        /// Will store the current value as a reference it can track.
        /// </summary>
        public void StartTracking()
        {
            _originalHash = GetValueHashCode();
        }

        /// <summary>
        /// A null Value maps to 0, the same as any value whose hash code is 0.
        /// </summary>
        private int GetValueHashCode()
        {
            if (Value == null)
            {
                return 0;
            }

            return Value.GetHashCode();
        }
    }
}
