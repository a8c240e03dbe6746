/*
 * Serializable rule holding the definitions it targets, an identifier, its conditions and granted
 * permissions, and creator, type and system-owned flags.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class Rule
    {
        /// <summary>
        /// The lists start empty, not null, so a new Rule meets the Required.Always checks on
        /// conditions and permissions when serialized.
        /// </summary>
        public Rule()
        {
            Definitions = new List<Link>();
            Conditions = new List<Condition>();
            Permissions = new List<string>();
        }

        [JsonProperty("definitions")]
        public List<Link> Definitions { get; set; }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("conditions", Required = Required.Always)]
        public List<Condition> Conditions { get; set; }

        [JsonProperty("permissions", Required = Required.Always)]
        public List<string> Permissions { get; set; }

        [JsonProperty("createdByLoggedOnUser", Required = Required.Always)]
        public bool CreatedByLoggedOnUser { get; set; }

        /// <summary>
        /// AllowNull means the key must be present when reading, though its value may be null.
        /// </summary>
        [JsonProperty("type", Required = Required.AllowNull)]
        public string Type { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }
    }
}
