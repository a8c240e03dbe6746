/*
 * Selects exact-match or contains matching when searching.
 */
namespace GARVIVEX.ProductSync.Common.Models
{
    public enum SearchStrategies 
    {
        Equals,
        Contains
    }
}
