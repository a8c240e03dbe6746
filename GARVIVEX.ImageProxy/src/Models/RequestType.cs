/*
 * Lists the kinds of request that can be told apart, including unknown and not found.
 */
namespace GARVIVEX.ImageProxy.Models
{
    public enum RequestType
    {
        UnKnown,
        NotFound,
        Catalogs,
        Categories,
        Customers,
        Workers,
        Products,
        ProductVariants,
        ProductVariantConfigurations
    }
}
