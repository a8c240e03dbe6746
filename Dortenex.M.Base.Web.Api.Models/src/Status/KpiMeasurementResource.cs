namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// One measurement of a KPI.
    /// </summary>
    public class KpiMeasurementResource : Resource
    {
    }
}
