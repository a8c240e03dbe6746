/*
 * JSON shape of one breadcrumb entry: a display value, an icon, an active flag, and two Link-typed
 * targets under the keys url and link.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class BreadcrumbsItem
	{
		[JsonProperty("value")]
		public string Value { get; set; }

		[JsonProperty("icon")]
		public string Icon { get; set; }

		[JsonProperty("active")]
		public bool IsActive { get; set; }

		[JsonProperty("url")]
		public Link Url { get; set; }

		[JsonProperty("link")]
		public Link Link { get; set; }
	}
}
