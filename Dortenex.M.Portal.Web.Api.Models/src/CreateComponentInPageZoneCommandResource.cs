/*
 * Command body for adding a component to a page zone. Every setter is private, so values arrive
 * only by deserialization.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class CreateComponentInPageZoneCommandResource : Resource
	{
		[JsonProperty("pageId")]
		public long PageId { get; private set; }

		/// <summary>
		/// Null when the JSON omits zoneId; ZoneName is carried as a separate key.
		/// </summary>
		[JsonProperty("zoneId")]
		public long? ZoneId { get; private set; }

		[JsonProperty("componentType")]
		public string ComponentType { get; private set; }

		/// <summary>
		/// Data and settings are strings here, not the JToken trees PageComponent uses, so nested
		/// JSON must arrive encoded as a string value.
		/// </summary>
		[JsonProperty("componentData")]
		public string ComponentData { get; private set; }

		[JsonProperty("componentSettings")]
		public string ComponentSettings { get; private set; }

		/// <summary>
		/// The JSON key componentName fills the property ComponentTitle.
		/// </summary>
		[JsonProperty("componentName")]
		public string ComponentTitle { get; private set; }

		[JsonProperty("componentIsVisible")]
		public bool ComponentIsVisible { get; private set; }

		[JsonProperty("componentUIVisibility")]
		public string ComponentUIVisibility { get; private set; }

		[JsonProperty("componentIsNested")]
		public bool ComponentIsNested { get; private set; }

		[JsonProperty("zoneName")]
		public string ZoneName { get; private set; }
	}
}
