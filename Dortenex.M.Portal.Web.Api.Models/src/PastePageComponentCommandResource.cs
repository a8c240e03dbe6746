/*
 * Command body for pasting a page component: an action string plus the component, source and
 * destination identifiers. All of them are strings rather than numeric ids, and all are set only
 * by deserialization.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PastePageComponentCommandResource : Resource
	{
		[JsonProperty("action")]
		public string Action { get; private set; }
		[JsonProperty("page_component_identifier")]
		public string PageComponentIdentifier { get; private set; }
		[JsonProperty("source_identifier")]
		public string SourceIdentifier { get; private set; }
		[JsonProperty("destination_identifier")]
		public string DestinationIdentifier { get; private set; }
	}
}
