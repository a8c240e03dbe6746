/*
 * Command body naming a page by id and the layout to apply to it. Both setters are private, so
 * only Json.NET fills them, through the JsonProperty attributes.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ChangeLayoutCommandResource : Resource
	{
		[JsonProperty("pageId")]
		public long PageId { get; private set; }

		[JsonProperty("layoutName")]
		public string LayoutName { get; private set; }
	}
}
