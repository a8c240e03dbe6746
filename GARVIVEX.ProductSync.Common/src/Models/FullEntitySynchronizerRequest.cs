/*
 * Options for a full sync run: one flag per entity group and an optional SyncFrom time, the same
 * nullable type the repository takes for modified-since filtering.
 */
using System;

namespace GARVIVEX.ProductSync.Common.Models
{
    public class FullEntitySynchronizerRequest : IFullEntitySynchronizerRequest
    {
        public bool SyncTaxonomies { get; set; }
        public bool SyncDimensions { get; set; }
        public bool SyncProducts { get; set; }
        public bool SyncProductVariants { get; set; }
        public bool SyncRelations { get; set; }
        public bool SyncTranslations { get; set; }
        public DateTime? SyncFrom { get; set; }
    }
}
