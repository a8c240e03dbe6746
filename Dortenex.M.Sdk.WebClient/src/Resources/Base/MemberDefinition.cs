/*
 * Describes one member of an entity definition: its name, localized labels and help text, security
 * and write flags, and optional conditions that decide when it applies.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class MemberDefinition
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("labels")]
        public Dictionary<string, string> Labels { get; set; }

        [JsonProperty("helptext")]
        public Dictionary<string, string> HelpText { get; set; }

        [JsonProperty("is_conditional")]
        public bool IsConditional { get; set; }

        /// <summary>
        /// Each condition is read through the converter attached to MemberCondition. A null list is
        /// left out on write because of the default-value setting.
        /// </summary>
        [JsonProperty("conditions", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<MemberCondition> Conditions { get; set; }

        [JsonProperty("can_trigger_conditional_members")]
        public bool CanTriggerConditionalMembers { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        [JsonProperty("is_secured")]
        public bool? IsSecured { get; set; }

        /// <summary>
        /// A null CanWrite is dropped from output, while the other nullable flags are written as
        /// JSON null.
        /// </summary>
        [JsonProperty("can_write", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanWrite { get; set; }

        [JsonProperty("allow_updates")]
        public bool? AllowUpdates { get; set; }
    }
}
