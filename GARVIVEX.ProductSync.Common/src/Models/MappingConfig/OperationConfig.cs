/*
 * Binds one or more lower-case operation names to one mapping.
 */
namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class OperationConfig
    {
        public string[] Types { get; set; }
        public EntityMappingConfig Config { get; set; }
    }
}
