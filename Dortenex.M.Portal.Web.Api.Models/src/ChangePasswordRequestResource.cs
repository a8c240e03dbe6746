/*
 * Request body carrying the current and new password under snake_case keys; unlike most models
 * here, it does not derive from Resource.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class ChangePasswordRequestResource
  {
    [JsonProperty("current_password")]
    public string CurrentPassword { get; set; }

    [JsonProperty("new_password")]
    public string NewPassword { get; set; }
  }
}
