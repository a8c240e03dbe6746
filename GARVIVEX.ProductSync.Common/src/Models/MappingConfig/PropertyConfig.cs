/*
 * Rules for one property: source, template and default, target name, update strategy, and flags
 * for read-only, static, required and localized values.
 */
namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class PropertyConfig
    {
        public object Source { get; set; }
        public object SourceTemplate { get; set; }
        public object SourceDefault { get; set; }
        public string Target { get; set; }
        public bool ReadOnly { get; set; }
        public PropertyUpdateStrategies Strategy { get; set; }
        public bool IsStatic { get; set; }
        public bool IsRequired { get; set; }
        public bool Localized { get; set; }
    }
}
