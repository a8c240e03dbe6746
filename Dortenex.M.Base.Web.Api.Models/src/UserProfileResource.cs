/*
 * User profile with a numeric id, a username, an email and a restricted flag, each under a fixed
 * JSON key.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class UserProfileResource : Resource
    {        
        [JsonProperty("user_id")]
        public long UserId { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("is_restricted")]
        public bool IsRestricted { get; set; }
    }
}
