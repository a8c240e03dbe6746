/*
 * One operation's mapping: a main entity and related entities, with DataSource copied in from the
 * enclosing MappingConfig.
 */
using System.Collections.Generic;

namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class EntityMappingConfig
    {
        public string DataSource { get; set; }
        public EntityConfig Entity { get; set; }
        public List<EntityConfig> Relations { get; set; }
    }
}
