/*
 * Lists configuration keys for a full sync: one per synced entity kind, plus a default action and
 * two D365-prefixed entries. Each key is a literal "FullSyncSettings:<Name>" string that is meant
 * to be looked up by key. Unlike the nameof-built key in ConfigurationSettings, renaming a
 * constant here leaves its key text unchanged, so the literal must be edited too.
 */
namespace GARVIVEX.ProductSync.Common.Configuration
{
    public static class FullSyncSettings
    {
        /// <summary>
        /// This is the only key here that is tied neither to one entity kind nor to a D365-prefixed
        /// entry.
        /// </summary>
        public const string DefaultAction = "FullSyncSettings:DefaultAction";
        public const string Catalog = "FullSyncSettings:Catalog";
        public const string CatalogTranslation = "FullSyncSettings:CatalogTranslation";
        public const string Category = "FullSyncSettings:Category";
        public const string CategoryTranslation = "FullSyncSettings:CategoryTranslation";
        public const string Color = "FullSyncSettings:Color";
        public const string Style = "FullSyncSettings:Style";
        public const string Size = "FullSyncSettings:Size";
        public const string Product = "FullSyncSettings:Product";
        public const string ProductVariant = "FullSyncSettings:ProductVariant";
        public const string ProductTranslation = "FullSyncSettings:ProductTranslation";
        public const string ProductToCatalogRelation = "FullSyncSettings:ProductToCatalogRelation";
        public const string ProductToCategoryRelation = "FullSyncSettings:ProductToCategoryRelation";
        public const string D365ProductNumber = "FullSyncSettings:D365ProductNumber";
        public const string D365ModifiedOn = "FullSyncSettings:D365ModifiedOn";
    }
}
