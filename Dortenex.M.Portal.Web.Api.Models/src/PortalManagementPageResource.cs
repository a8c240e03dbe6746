/*
 * Page as edited in portal management: layout choices, allowed component types, zones keyed by
 * name, and sections. PortalManagementZoneResource gives each zone its id, name, URI and typed
 * component list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PortalManagementPageResource : Resource
	{
		[JsonProperty(PropertyName = "id")]
		public long Id { get; set; }
		/// <summary>
		/// NullValueHandling.Ignore drops this key from the output when it is null.
		/// AllowedComponents and PageToPageComponentRelationUri lack this setting, so they follow
		/// the serializer's own null handling.
		/// </summary>
		[JsonProperty(PropertyName = "layout", NullValueHandling = NullValueHandling.Ignore)]
		public string Layout { get; set; }
		[JsonProperty(PropertyName = "linkedDefinition", NullValueHandling = NullValueHandling.Ignore)]
		public string LinkedDefinition { get; set; }
		[JsonProperty(PropertyName = "backgroundImagePublicLink", NullValueHandling = NullValueHandling.Ignore)]
		public string BackgroundImagePublicLink { get; set; }
		[JsonProperty(PropertyName = "allowedLayouts", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<string> AllowedLayouts { get; set; }
		[JsonProperty(PropertyName = "allowedComponents")]
		public ICollection<string> AllowedComponents { get; set; }
		[JsonProperty(PropertyName = "pageToPageComponentRelationUri")]
		public string PageToPageComponentRelationUri { get; set; }
		/// <summary>
		/// Maps each zone name to its zone; the whole key is omitted when the dictionary is null.
		/// </summary>
		[JsonProperty(PropertyName = "zones", NullValueHandling = NullValueHandling.Ignore)]
		public IDictionary<string, PortalManagementZoneResource> Zones { get; set; }
		[JsonProperty(PropertyName = "sections", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<PortalSectionResource> Sections { get; set; }
	}

	public class PortalManagementZoneResource
	{
		[JsonProperty(PropertyName = "id")]
		public long Id { get; set; }
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }
		[JsonProperty(PropertyName = "uri")]
		public string Uri { get; set; }
		/// <summary>
		/// The components are typed directly, so ComponentConverter plays no part in reading zones.
		/// </summary>
		[JsonProperty(PropertyName = "components")]
		public ICollection<PortalManagementPageComponentResource> Components { get; set; }
	}
}
