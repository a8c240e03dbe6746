/*
 * Response resource carrying a single search component id.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class MConnectorResource : Resource
	{
		[JsonProperty("search_component_id")]
		public long SearchComponentId { get; set; }
	}
}
