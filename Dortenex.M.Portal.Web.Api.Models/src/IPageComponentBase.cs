/*
 * Contract that gives a page component a numeric Id and a string Identifier.
 */
namespace Dortenex.M.Portal.Web.Api.Models
{
    public interface IPageComponentBase
    {
        long Id { get; set; }
        string Identifier { get; set; }
    }
}
