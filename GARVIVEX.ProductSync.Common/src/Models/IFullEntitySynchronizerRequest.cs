using System;

namespace GARVIVEX.ProductSync.Common.Models
{
    /// <summary>
    /// Each flag switches one group of entity kinds on or off for a full sync.
    /// </summary>
    public interface IFullEntitySynchronizerRequest
    {
        /// <summary>
        /// Gets or sets a value indicating whether [synchronize categories and catalogs].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize categories and catalogs]; otherwise, <c>false</c>.
        /// </value>
        bool SyncTaxonomies { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize dimensions].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize dimensions]; otherwise, <c>false</c>.
        /// </value>
        bool SyncDimensions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize products].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize products]; otherwise, <c>false</c>.
        /// </value>
        bool SyncProducts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize product variants].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize product variants]; otherwise, <c>false</c>.
        /// </value>
        bool SyncProductVariants { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize relations].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize relations]; otherwise, <c>false</c>.
        /// </value>
        bool SyncRelations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize translations].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [synchronize translations]; otherwise, <c>false</c>.
        /// </value>
        bool SyncTranslations { get; set; }

        /// <summary>
        /// Gets or sets the synchronize from.
        /// </summary>
        /// <value>
        /// The synchronize from.
        /// </value>
        DateTime? SyncFrom { get; set; }
    }
}
