/*
 * Command body whose JSON key entity_id fills the property Id.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class GenerateThemeCommandResource : Resource
	{
		[JsonProperty("entity_id")]
		public long Id { get; set; }
	}
}
