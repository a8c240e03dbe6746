/*
 * A resource listing links to the users and user groups that may read and that may write. Each
 * list stays null unless set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MemberSecurityResource : Resource
    {
        [JsonProperty("read_users")]
        public ICollection<Link> ReadUsers { get; set; }

        [JsonProperty("read_usergroups")]
        public ICollection<Link> ReadUserGroups { get; set; }

        [JsonProperty("write_users")]
        public ICollection<Link> WriteUsers { get; set; }

        [JsonProperty("write_usergroups")]
        public ICollection<Link> WriteUserGroups { get; set; }
    }
}
