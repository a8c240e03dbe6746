/*
 * Command body naming by id the page whose layout is migrated.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class MigrateLayoutCommandResource : Resource
	{
		[JsonProperty("pageId")]
		public long PageId { get; private set; }
	}
}
