/*
 * One mapped value with an optional locale and its update strategy.
 */
namespace GARVIVEX.ProductSync.Common.Models
{
    public class MappedProperty
    {
        public object Value { get; set; }
        public string Locale { get; set; }
        public PropertyUpdateStrategies Strategy { get; set; }
    }
}
