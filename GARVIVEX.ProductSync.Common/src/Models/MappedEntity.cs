/*
 * Result of mapping one source row: target identity and type, optional relation type and role,
 * named properties, and nested related entities.
 */
using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Models
{
    public class MappedEntity : IMappedEntity
    {
        public string TargetIdentifier { get; set; }
        public string TargetIdentifierValue { get; set; }
        public string TargetType { get; set; }
        public string RelationType { get; set; }
        public string RelationRole { get; set; }
        public Dictionary<string, MappedProperty> Properties { get; set; }
        public List<MappedEntity> Relations { get; set; }
    }
}
