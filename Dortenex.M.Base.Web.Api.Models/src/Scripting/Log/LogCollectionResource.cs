/*
 * A list resource of LogResource entries that adds nothing of its own.
 */
namespace Dortenex.M.Base.Web.Api.Models.Scripting.Log
{
    public class LogCollectionResource : ListResource<LogResource>
    {
    }
}
