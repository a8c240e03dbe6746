using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.DirtyTracking
{
    /// <summary>
    /// Represents an object that tracks culture sensitive object state changes.
    /// </summary>
    public interface ICultureSensitiveDirtyTracking : IDirtyTracking
    {
        /// <summary>
        /// Gets all dirty cultures.
        /// </summary>
        IList<CultureInfo> GetDirtyCultures();
    }
}
