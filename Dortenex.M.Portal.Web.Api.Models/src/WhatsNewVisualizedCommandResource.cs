/*
 * Command with no members of its own beyond the base Resource.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class WhatsNewVisualizedCommandResource : Resource
    {
    }
}
