/*
 * Rule that pairs definition links and conditions with permission names, plus type and ownership
 * fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class Rule
    {
        [JsonProperty("definitions")]
        public List<Link> Definitions { get; set; }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Required.Always makes deserialization fail when conditions, permissions or
        /// createdByLoggedOnUser is missing from the JSON.
        /// </summary>
        [JsonProperty("conditions", Required = Required.Always)]
        public List<Condition> Conditions { get; set; }
        
        [JsonProperty("permissions", Required = Required.Always)]
        public List<string> Permissions { get; set; }

        [JsonProperty("createdByLoggedOnUser", Required = Required.Always)]
        public bool CreatedByLoggedOnUser { get; set; }

        /// <summary>
        /// The type key must be present, but its value may be null.
        /// </summary>
        [JsonProperty("type", Required = Required.AllowNull)]
        public string Type { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        /// <summary>
        /// The lists start empty, so callers can add items without null checks. With default
        /// settings, deserialized items are added into these same lists.
        /// </summary>
        public Rule()
        {
            Definitions = new List<Link>();
            Conditions = new List<Condition>();
            Permissions = new List<string>();
        }
    }
}
