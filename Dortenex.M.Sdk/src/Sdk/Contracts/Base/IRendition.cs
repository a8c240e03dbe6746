using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a rendition.
    /// </summary>
    public interface IRendition
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        IReadOnlyList<IRenditionItem> Items { get; }
    }
}
