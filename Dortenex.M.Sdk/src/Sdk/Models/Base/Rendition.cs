using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// Represents a rendition.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Contracts.Base.IRendition" />
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public class Rendition : IRendition
    {
        /// <summary>
        /// Gets the name of the rendition.
        /// </summary>
        /// <value>The name of the rendition.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the items of this rendition.
        /// </summary>
        /// <remarks>
        /// Renditions can be available with different file formats or different sizes.
        /// </remarks>
        /// <value>The items.</value>
        public IReadOnlyList<IRenditionItem> Items { get; }

        /// <summary>
        /// Gets the debugger display value for the current <see cref="Rendition"/>.
        /// </summary>
        /// <value>The debugger display value for the current <see cref="Rendition"/>.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => "{" + Name + "}";

        /// <summary>
        /// Initializes a new instance of the <see cref="Rendition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="items">The items.</param>
        public Rendition(string name, IEnumerable<IRenditionItem> items)
        {
            // A name that is null or only whitespace is rejected before anything is assigned.
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNull(nameof(items), items);

            Name = name;
            // Copies the items, so later changes to the caller's sequence do not show up in Items.
            Items = items.ToList();
        }
    }
}
