using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Models
{
    /// <summary>
    /// One entity ready to write to the target, along with the relations that hang off it.
    /// </summary>
    public interface IMappedEntity
    {
        /// <summary>
        /// Gets or sets the name of the target identifier.
        /// </summary>
        /// <value>The name of the target.</value>
        string TargetIdentifier { get; set; }
        /// <summary>
        /// The value for the identifier property named by TargetIdentifier, used to match an
        /// existing target entity.
        /// </summary>
        string TargetIdentifierValue { get; set; }
        string TargetType { get; set; }
        /// <summary>
        /// These two are used only when the entity stands for a relation rather than a plain
        /// entity.
        /// </summary>
        string RelationType { get; set; }
        string RelationRole { get; set; }
        Dictionary<string, MappedProperty> Properties { get; set; }
        List<MappedEntity> Relations { get; set; }
    }
}
