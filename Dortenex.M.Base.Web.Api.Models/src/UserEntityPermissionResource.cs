using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The permissions of a user on an entity.
    /// </summary>
    public class UserEntityPermissionsResource : Resource
    {
        /// <summary>
        /// A list of permissions
        /// </summary>
        [JsonProperty("permissions")]
        public List<EntityPermission> Permissions { get; set; }
    }

    /// <summary>
    /// A permission together with the policies that granted it.
    /// </summary>
    public class EntityPermission
    {
        /// <summary>
        /// The permission identifier.
        /// </summary>
        [JsonProperty("permission")]
        public string Permission { get; set; }

        /// <summary>
        /// The policies that were involved in allowing the permission.
        /// </summary>
        [JsonProperty("policies")]
        public List<EntityPermissionPolicy> Policies { get; set; }
    }

    /// <summary>
    /// One policy that contributed to a permission.
    /// </summary>
    public class EntityPermissionPolicy
    {
        /// <summary>
        /// Whether the policy is inherited from a group that this entity is a member of.
        /// </summary>
        [JsonProperty("is_group_policy")]
        public bool IsGroupPolicy { get; set; }

        /// <summary>
        /// The policy, or the group the policy is set on when <see cref="IsGroupPolicy"/> is true.
        /// </summary>
        [JsonProperty("policy", Required = Required.AllowNull)]
        public Link Policy { get; set; }

        /// <summary>
        /// The policy rules involved in allowing the permission.
        /// </summary>
        [JsonProperty("rule_identifiers")]
        public ICollection<string> PolicyRuleIdentifiers { get; set; }
    }
}
