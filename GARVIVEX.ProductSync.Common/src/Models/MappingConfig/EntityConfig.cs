/*
 * Mapping rules for one entity: source and target identifiers, target type, relation details,
 * field mappings, per-property rules and localization.
 */
using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class EntityConfig
    {
        /// <summary>
        /// Read as a JSON path on each source row, where rows lacking it are skipped; it also names
        /// the filter column for product translations.
        /// </summary>
        public string SourceIdentifier { get; set; }
        public string SourceIdentifierTemplate { get; set; }
        public object SourceIdentifierDefault { get; set; }
        public string TargetIdentifier { get; set; }
        public string TargetType { get; set; }
        public string RelationType { get; set; }
        public string RelationRole { get; set; }
        public string Type { get; set; }
        public Dictionary<string, string> Mapping { get; set; }
        public List<PropertyConfig> Properties { get; set; }
        public LocalizationConfig Localization { get; set; }
    }
}
