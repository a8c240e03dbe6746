/*
 * Typed list of KPI configuration resources, adding no members of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models.Status
{
    public class KpiCollectionResource : ListResource<KpiConfigurationResource>
    {
    }
}
