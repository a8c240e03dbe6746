/*
 * A resource carrying permission strings as a list that stays null unless set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class PermissionsResource : Resource
    {
        [JsonProperty("permissions")]
        public List<string> Permissions { get; set; }
    }
}
