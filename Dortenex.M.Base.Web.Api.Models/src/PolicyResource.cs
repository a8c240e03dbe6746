/*
 * A policy resource that holds rules and per-member and per-member-group policies. It can be tied
 * to a user or user group link and carries creation and modification audit fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class PolicyResource : Resource
    {
        /// <summary>
        /// Under Required.Always, reading fails when rules, member_security or membergroup_security
        /// is missing or null, and writing a null list fails, so each list starts empty.
        /// </summary>
        public PolicyResource()
        {
            Rules = new List<Rule>();
            MemberSecurity = new List<MemberPolicy>();
            MemberGroupSecurity = new List<MemberPolicy>();
        }

        [JsonProperty("rules", Required = Required.Always)]
        public List<Rule> Rules { get; set; }

        [JsonProperty("member_security", Required = Required.Always)]
        public List<MemberPolicy> MemberSecurity { get; set; }

        [JsonProperty("membergroup_security", Required = Required.Always)]
        public List<MemberPolicy> MemberGroupSecurity { get; set; }

        [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link User { get; set; }

        [JsonProperty("usergroup", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Usergroup { get; set; }

        [JsonProperty("created_by")]
        public Link CreatedBy { get; set; }

        /// <summary>
        /// DateTime is a value type, so both timestamps are always written, as DateTime's default
        /// value when never set.
        /// </summary>
        [JsonProperty("created_on")]
        public DateTime CreatedOn { get; set; }

        [JsonProperty("modified_by")]
        public Link ModifiedBy { get; set; }

        [JsonProperty("modified_on")]
        public DateTime ModifiedOn { get; set; }
    }
}
