/*
 * Holds the constant identifiers the taxonomy provider relies on: database name, delegate provider
 * id, and the tag repository item and field IDs.
 */
namespace Sitecore.Connector.CMP.TaxonomyProvider
{
    public static class ServiceStrings
    {
        public const string DefaultDatabase = "master";

        public const string DefaultProviderId = "DefaultTaxonomyProvider";

        public const string SitecoreCustomTagRepositoryId = "{BF94732B-717D-46E8-828B-CF864A797359}";

        public const string SitecoreTagParentFieldId = "{37AC831A-7CB4-4962-AEBD-A269649E5D35}";
    }
}
