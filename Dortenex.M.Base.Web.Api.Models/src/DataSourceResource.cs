namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// An option list (data source).
    /// </summary>
    public class DataSourceResource : Resource
    {
    }
}
