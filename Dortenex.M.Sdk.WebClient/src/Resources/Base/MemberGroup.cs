/*
 * Groups member definitions under a name with localized labels. It carries its own conditional,
 * security and write flags, mirroring those on a single member.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class MemberGroup
    {
        /// <summary>
        /// Starts with empty labels and members, so a new group can be filled directly.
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
        /// Each member is read and written through MemberDefinitionResourceConverter. Its "type"
        /// member therefore decides the concrete definition class, and an unknown or missing type
        /// throws.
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
