/*
 * Permission payload for one user and entity, three levels deep. The resource lists permissions,
 * and each permission names itself and lists policies. Each policy gives its link, its rule
 * identifiers and whether it is a group policy.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class UserEntityPermissionsResource : Resource
    {
        [JsonProperty("permissions")]
        public List<EntityPermission> Permissions { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class EntityPermission
    {
        [JsonProperty("permission")]
        public string Permission { get; set; }

        [JsonProperty("policies")]
        public List<EntityPermissionPolicy> Policies { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class EntityPermissionPolicy
    {
        [JsonProperty("is_group_policy")]
        public bool IsGroupPolicy { get; set; }

        /// <summary>
        /// The key is required but may hold null.
        /// </summary>
        [JsonProperty("policy", Required = Required.AllowNull)]
        public Link Policy { get; set; }

        [JsonProperty("rule_identifiers")]
        public ICollection<string> PolicyRuleIdentifiers { get; set; }
    }
}
