/*
 * Page component as seen by portal management, with camelCase keys plus zone placement, a relation
 * URI, system ownership and restriction data. It has no is_visible key, so ComponentConverter
 * reads any component object lacking that key as this type.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PortalManagementPageComponentResource : IPageComponentBase
	{
		[JsonProperty(PropertyName = "id")]
		public long Id { get; set; }
		[JsonProperty(PropertyName = "identifier")]
		public string Identifier { get; set; }
		[JsonProperty(PropertyName = "uri")]
		public string Uri { get; set; }
		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }
		[JsonProperty(PropertyName = "title")]
		public Dictionary<CultureInfo, string> Title { get; set; }
		[JsonProperty(PropertyName = "isTitleVisible")]
		public bool IsTitleVisible { get; set; }
		[JsonProperty(PropertyName = "isVisible")]
		public bool IsVisible { get; set; }
		[JsonProperty(PropertyName = "isNested")]
		public bool IsNested { get; set; }
		[JsonProperty(PropertyName = "uiVisibility")]
		public string UIVisibility { get; set; }
		[JsonProperty(PropertyName = "tileData")]
		public JToken TileData { get; set; }
		/// <summary>
		/// Null when the JSON gives no zone id; ZoneName travels as a separate key.
		/// </summary>
		[JsonProperty(PropertyName = "zoneId")]
		public long? ZoneId { get; set; }
		[JsonProperty(PropertyName = "zoneToPageComponentRelationUri")]
		public string ZoneToPageComponentRelationUri { get; set; }
		[JsonProperty(PropertyName = "isSystemOwned")]
		public bool IsSystemOwned { get; set; }
		[JsonProperty(PropertyName = "zoneName")]
		public string ZoneName { get; set; }
		/// <summary>
		/// Kept as a raw JToken, so this model does not check the structure of the restrictions.
		/// </summary>
		[JsonProperty(PropertyName = "nonSystemOwnedRestrictions")]
		public JToken NonSystemOwnedRestrictions { get; set; }
	}
}
