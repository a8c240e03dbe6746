/*
 * Pairs a layout name with a view string.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PageLayout
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("view")]
		public string View { get; set; }
	}
}
