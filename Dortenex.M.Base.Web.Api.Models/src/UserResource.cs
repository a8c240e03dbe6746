/*
 * User entity resource extended with a link to its policy.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class UserResource : EntityResource
    {
        [JsonProperty("policy")]
        public Link Policy { get; set; }
    }
}
