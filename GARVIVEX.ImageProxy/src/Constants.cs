/*
 * Supplies shared names: the regex capture groups, the JSON keys looked up for regex mappings, the
 * GraphQL field to query with its default, and a cache length in hours.
 */
namespace GARVIVEX.ImageProxy
{
    public static class Constants
    {
        /// <summary>
        /// RegexHelper uses these two names for the named groups it inserts in place of the URL
        /// placeholders.
        /// </summary>
        public const string ProductNumberCaptureGroup = "productNumber";
        public const string SequenceNumberCaptureGroup = "sequenceNumber";
        public const string ProductRegex = "ProductRegex";
        public const string ProductVariantRegex = "ProductVariantRegex";
        public const string ProductVariantConfigurationRegex = "ProductVariantConfigurationRegex";
        public const string ContentHubGraphQlProductFieldToQuery = "ContentHubGraphQLProductFieldToQuery";
        public const string ContentHubGraphQlProductFieldToQueryDefaultValue = "productNumber";
        public const int CacheInHours = 24;
    }
}
