/*
 * Command body with the id of the theme to copy, filled by deserialization.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class DuplicateThemeCommandResource : Resource
	{
		[JsonProperty("themeId")]
		public long ThemeId { get; private set; }
	}
}
