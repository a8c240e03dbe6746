/*
 * Exposes the base tracker's object Value as T; dirty checks hash that same stored value.
 */
namespace Dortenex.M.Framework.Essentials.DirtyTracking.Generic
{
    public class PrimitiveDirtyTracker<T> : PrimitiveDirtyTracker
    {
        public new T Value
        {
            get
            {
                if (base.Value != null)
                {
                    return (T)base.Value;
                }

                // Null yields default(T) instead of failing to unbox a value type.
                return default(T);
            }

            set
            {
                base.Value = value;
            }
        }
    }
}
