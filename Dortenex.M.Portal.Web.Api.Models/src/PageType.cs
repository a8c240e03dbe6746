/*
 * Pairs a page type name with its routes, held as a single string.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PageType
	{
		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("routes")]
		public string Routes { get; set; }
	}
}
