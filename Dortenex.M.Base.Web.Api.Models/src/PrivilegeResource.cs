/*
 * A resource naming one privilege, with flags for whether it is assigned and whether it can be
 * applied.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class PrivilegeResource : Resource
    {
        [JsonProperty("privilege")]
        public string Privilege { get; set; }

        [JsonProperty("is_assigned")]
        public bool IsAssigned { get; set; }

        [JsonProperty("can_apply")]
        public bool CanApply { get; set; }
    }
}
