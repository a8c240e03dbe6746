/*
 * Command body pairing an id with the name of a tab, both set only by deserialization.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class DeleteTabsPageComponentTabCommandResource : Resource
	{
		[JsonProperty("id")]
		public long Id { get; private set; }

		[JsonProperty("tab_name")]
		public string TabName { get; private set; }
	}
}
