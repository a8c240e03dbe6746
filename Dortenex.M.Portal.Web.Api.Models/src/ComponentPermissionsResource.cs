/*
 * Response carrying permission names per entity definition and per page component. The constructor
 * starts both lists empty, so a fresh response is written with empty arrays unless a caller
 * assigns null. The two item classes share the permissions and definition_label keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ComponentPermissionsResource
	{
		public ComponentPermissionsResource()
		{
			DefinitionPermissions = new List<DefinitionPermissions>();
			ComponentPermissions = new List<ComponentPermissions>();
		}

		[JsonProperty("definition_permissions")]
		public List<DefinitionPermissions> DefinitionPermissions { get; set; }

		[JsonProperty("component_permissions")]
		public List<ComponentPermissions> ComponentPermissions { get; set; }
	}

	public class DefinitionPermissions
	{
		[JsonProperty("definition")]
		public string DefinitionName { get; set; }

		[JsonProperty("definition_label")]
		public string DefinitionLabel { get; set; }

		[JsonProperty("permissions")]
		public IEnumerable<string> Permissions { get; set; }
	}

	/// <summary>
	/// Per-component entry: unlike DefinitionPermissions, it is keyed by a numeric component id and
	/// adds an area string.
	/// </summary>
	public class ComponentPermissions
	{
		[JsonProperty("component_id")]
		public long ComponentId { get; set; }

		[JsonProperty("area")]
		public string Area { get; set; }

		[JsonProperty("definition_label")]
		public string DefinitionLabel { get; set; }

		[JsonProperty("permissions")]
		public IEnumerable<string> Permissions { get; set; }
	}
}
