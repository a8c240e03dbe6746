namespace Dortenex.M.Portal.Web.Api.Models
{
    /// <summary>
    /// A row of a portal section.
    /// </summary>
    public interface IPortalRowResource
    {
    }
}
