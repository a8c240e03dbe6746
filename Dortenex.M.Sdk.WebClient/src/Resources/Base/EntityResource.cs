/*
 * Carries one entity as the web client exchanges it with the API. It holds identity fields,
 * property values as raw JSON tokens, and relations that may be links or full relation resources.
 * It also holds audit and lock data, navigation links and flags. Any JSON member without a
 * matching property is kept in ExtensionData, so reading and then writing the entity does not lose
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class EntityResource : Resource
    {
		/// <summary>
		/// The three dictionaries start empty, so callers can add entries to a new entity without
		/// null checks. JSON that supplies these members replaces the dictionaries.
		/// </summary>
		public EntityResource()
		{
			Properties = new Dictionary<string, JToken>();
			Relations = new Dictionary<string, object>();
			ExtensionData = new Dictionary<string, JToken>();
		}

		/// <summary>
		/// Id is a long and can never be null, so the null handling only matters on read. A JSON
		/// null is skipped and Id stays 0. On write, 0 is still emitted.
		/// </summary>
		[JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
		public long Id { get; set; }

		[JsonProperty("identifier", NullValueHandling = NullValueHandling.Ignore)]
		public string Identifier { get; set; }

        [JsonProperty("cultures", NullValueHandling = NullValueHandling.Ignore)]
        public CultureInfo[] Cultures { get; set; }

		[JsonProperty("properties")]
		public Dictionary<string, JToken> Properties { get; set; }

		/// <summary>
		/// Each relation value goes through RelationConverter. An object with an "href" key becomes
		/// a Link, and any other object becomes a RelationResource, so the values are typed as
		/// object.
		/// </summary>
		[JsonProperty("relations", ItemConverterType = typeof(RelationConverter))]
		public Dictionary<string, object> Relations { get; set; }

		[JsonProperty("created_by", NullValueHandling = NullValueHandling.Ignore)]
		public Link CreatedBy { get; set; }

		/// <summary>
		/// As with Id, the null handling here only applies on read. A JSON null leaves
		/// DateTime.MinValue, and the value is always written.
		/// </summary>
		[JsonProperty("created_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CreatedOn { get; set; }

		[JsonProperty("modified_by", NullValueHandling = NullValueHandling.Ignore)]
		public Link ModifiedBy { get; set; }

		[JsonProperty("modified_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ModifiedOn { get; set; }

		[JsonProperty("locked_by", NullValueHandling = NullValueHandling.Ignore)]
		public Link LockedBy { get; set; }

		/// <summary>
		/// Unlike the created and modified times, the lock time is nullable. An unlocked entity
		/// therefore has null here, and the ignore setting drops it from output.
		/// </summary>
		[JsonProperty("locked_on", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? LockedOn { get; set; }

		[JsonProperty("entitydefinition")]
		public Link EntityDefinition { get; set; }

		[JsonProperty("copy", NullValueHandling = NullValueHandling.Ignore)]
		public Link Copy { get; set; }

		[JsonProperty("permissions", NullValueHandling = NullValueHandling.Ignore)]
		public Link Permissions { get; set; }

		[JsonProperty("requested_permissions", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, bool> RequestedPermissions { get; set; }

		/// <summary>
		/// Defaults to true when the JSON omits the member. An explicit false is still written,
		/// since no ignore setting applies.
		/// </summary>
		[JsonProperty("inherits_security")]
		public bool InheritsSecurity { get; set; } = true;

		[JsonProperty("lifecycle", NullValueHandling = NullValueHandling.Ignore)]
		public Link LifeCycle { get; set; }

		[JsonProperty("saved_selections", NullValueHandling = NullValueHandling.Ignore)]
		public Link SavedSelections { get; set; }

		[JsonProperty("roles", NullValueHandling = NullValueHandling.Ignore)]
		public Link Roles { get; set; }

		[JsonProperty("annotations", NullValueHandling = NullValueHandling.Ignore)]
		public Link Annotations { get; set; }

		/// <summary>
		/// These two flags have no null handling set, so a null is written out as a JSON null and
		/// not dropped.
		/// </summary>
		[JsonProperty("is_root_taxonomy_item")]
		public bool? IsRootTaxonomyItem { get; set; }

		[JsonProperty("is_path_root")]
        public bool? IsPathRoot { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

		[JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
		public long Version { get; set; }

		[JsonProperty("full", NullValueHandling = NullValueHandling.Ignore)]
		public Link Full { get; set; }

		[JsonProperty("modules", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Modules { get; set; }

		[JsonExtensionData]
		public Dictionary<string, JToken> ExtensionData { get; set; }
    }
}
