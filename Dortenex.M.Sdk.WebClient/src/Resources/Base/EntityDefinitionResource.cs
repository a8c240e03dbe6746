/*
 * JSON shape of an entity definition for the web client, plus a paged list of them. The label and
 * member group collections start empty instead of null. A definition built in code therefore
 * serializes them as empty, and JSON that omits them leaves those empty instances in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Base
{
    /// <summary>
    /// An entity definition as the API carries it, with its member groups.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class EntityDefinitionResource : Resource
    {
        /// <summary>
        /// Id is a plain long, so NullValueHandling.Ignore never omits it on writing, and a new
        /// definition goes out with id 0. On reading, a JSON null is skipped and leaves 0.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("labels")]
        public Dictionary<string, string> Labels { get; set; } = new Dictionary<string, string>();

        [JsonProperty("member_groups")]
        public List<MemberGroup> MemberGroups { get; set; } = new List<MemberGroup>();

        [JsonProperty("display_template", NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayTemplate { get; set; }

        /// <summary>
        /// These four flags are always written, false when unset, since bool has no null to ignore.
        /// </summary>
        [JsonProperty("is_manual_sorting_allowed")]
        public bool IsManualSortingAllowed { get; set; }

        [JsonProperty("is_path_enabled_definition")]
        public bool IsPathEnabledDefinition { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        [JsonProperty("is_taxonomy_item_definition")]
        public bool IsTaxonomyItemDefinition { get; set; }

        [JsonProperty("created_by", NullValueHandling = NullValueHandling.Ignore)]
        public Link CreatedBy { get; set; }

        [JsonProperty("created_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedOn { get; set; }

        [JsonProperty("modified_by", NullValueHandling = NullValueHandling.Ignore)]
        public Link ModifiedBy { get; set; }

        [JsonProperty("modified_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ModifiedOn { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class EntityDefinitionCollectionResource : ListResource<EntityDefinitionResource>
    {
    }
}
