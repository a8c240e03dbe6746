namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The base of the job resources (mass edit jobs, fetch jobs).
    /// </summary>
    public class JobResource : Resource
    {
    }
}
