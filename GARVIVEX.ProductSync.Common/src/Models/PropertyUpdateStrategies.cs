/*
 * Names five ways a property value can be updated, added or removed.
 */
namespace GARVIVEX.ProductSync.Common.Models
{
    public enum PropertyUpdateStrategies
    {
        Update,
        Add,
        Remove,
        AddKeyValue,
        RemoveByKey
    }
}
