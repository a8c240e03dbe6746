/*
 * Request body listing the component ids whose permissions are wanted, optionally with a page
 * entity id that is null when absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ComponentPermissionsRequest
	{
		[JsonProperty("component_ids")]
		public ICollection<long> ComponentIds { get; set; }

		[JsonProperty("page_entity_id")]
		public long? PageEntityId { get; set; }
	}
}
