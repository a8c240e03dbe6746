/*
 * Describes entity members and the groups that hold them, for JSON. A MemberGroup has labels and a
 * list of MemberDefinition items, and each item is read and written through
 * MemberDefinitionResourceConverter. Both types share the condition, system-ownership and security
 * flags. Nullable flags keep an unset value apart from false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models.Converters;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MemberDefinition
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// This is null unless set, unlike MemberGroup labels, which its constructor starts empty.
        /// </summary>
        [JsonProperty("labels")]
        public Dictionary<string, string> Labels { get; set; }

        [JsonProperty("helptext")]
        public Dictionary<string, string> HelpText { get; set; }

        [JsonProperty("is_conditional")]
        public bool IsConditional { get; set; }

        [JsonProperty("conditions", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<MemberCondition> Conditions { get; set; }

        [JsonProperty("can_trigger_conditional_members")]
        public bool CanTriggerConditionalMembers { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        [JsonProperty("is_secured")]
        public bool? IsSecured { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore drops can_write when it is null, while a null is_secured or
        /// allow_updates is still written as JSON null.
        /// </summary>
        [JsonProperty("can_write", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanWrite { get; set; }

        [JsonProperty("allow_updates")]
        public bool? AllowUpdates { get; set; }
    }

    public class MemberGroup
    {
        /// <summary>
        /// Labels and members start empty so callers can add to them without a null check, while
        /// conditions stays null.
        /// </summary>
        public MemberGroup()
        {
            Labels = new Dictionary<string, string>();
            MemberDefinitions = new List<MemberDefinition>();
        }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("content_group", NullValueHandling = NullValueHandling.Ignore)]
        public string ContentGroup { get; set; }

        [JsonProperty("labels")]
        public Dictionary<string, string> Labels { get; set; }

        /// <summary>
        /// ItemConverterType applies the converter to each list element, not to the list itself.
        /// </summary>
        [JsonProperty("members", ItemConverterType = typeof(MemberDefinitionResourceConverter))]
        public List<MemberDefinition> MemberDefinitions { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        [JsonProperty("is_conditional")] 
        public bool IsConditional { get; set; }

        [JsonProperty("conditions", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<MemberCondition> Conditions { get; set; }

        [JsonProperty("is_secured")]
        public bool? IsSecured { get; set; }

        [JsonProperty("can_write", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanWrite { get; set; }
    }
}
