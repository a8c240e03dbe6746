/*
 * Describes one security policy: its rules, the rights on members and member groups, the user or
 * user group it applies to, and creation and change audit data.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class PolicyResource : Resource
    {
        /// <summary>
        /// The lists start empty, so a new policy can be serialized at once. The three list keys
        /// are required and would otherwise be written as null.
        /// </summary>
        public PolicyResource()
        {
            Rules = new List<Rule>();
            MemberSecurity = new List<MemberPolicy>();
            MemberGroupSecurity = new List<MemberPolicy>();
        }

        /// <summary>
        /// These three keys must be present and non-null in the JSON, or reading fails. Empty lists
        /// meet this.
        /// </summary>
        [JsonProperty("rules", Required = Required.Always)]
        public List<Rule> Rules { get; set; }

        [JsonProperty("member_security", Required = Required.Always)]
        public List<MemberPolicy> MemberSecurity { get; set; }

        [JsonProperty("membergroup_security", Required = Required.Always)]
        public List<MemberPolicy> MemberGroupSecurity { get; set; }

        /// <summary>
        /// A null link is left out on write because of the default-value setting.
        /// </summary>
        [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link User { get; set; }

        [JsonProperty("usergroup", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Usergroup { get; set; }

        [JsonProperty("created_by")]
        public Link CreatedBy { get; set; }

        [JsonProperty("created_on")]
        public System.DateTime CreatedOn { get; set; }

        [JsonProperty("modified_by")]
        public Link ModifiedBy { get; set; }

        [JsonProperty("modified_on")]
        public System.DateTime ModifiedOn { get; set; }
    }
}
