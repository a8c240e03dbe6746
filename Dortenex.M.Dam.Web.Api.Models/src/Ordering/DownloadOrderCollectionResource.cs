/*
 * Gives the generic list resource a concrete type for lists of download orders.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using Dortenex.M.Base.Web.Api.Models;

    public class DownloadOrderCollectionResource : ListResource<DownloadOrderResource>
    {
    }
}
