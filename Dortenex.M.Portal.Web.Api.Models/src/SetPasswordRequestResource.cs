/*
 * Request body holding one password; unlike the other models, it does not extend Resource.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class SetPasswordRequestResource
    {
        [JsonProperty("password")]
        public string Password { get; set; }
    }
}
