/*
 * Grants read and write flags for a target, optionally scoped by a definition link. When reading,
 * target, can_read and can_write must be present. Definition must also be present but may be null,
 * and it is written even when null.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MemberPolicy
    {
        [JsonProperty("definition", DefaultValueHandling = DefaultValueHandling.Include, Required = Required.AllowNull)]
        public Link Definition { get; set; }

        [JsonProperty("target", Required = Required.Always)]
        public string Target { get; set; }

        [JsonProperty("can_read", Required = Required.Always)]
        public bool CanRead { get; set; }

        [JsonProperty("can_write", Required = Required.Always)]
        public bool CanWrite { get; set; }
    }
}
