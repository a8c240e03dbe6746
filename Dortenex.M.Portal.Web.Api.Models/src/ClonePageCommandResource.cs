/*
 * Command body for cloning from a template page, with JSON keys spelled exactly like the property
 * names.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ClonePageCommandResource : Resource
	{
		/// <summary>
		/// Private setter, so only deserialization sets it; a body without this key leaves 0, while
		/// ParentPageId stays null.
		/// </summary>
		[JsonProperty("TemplatePageId")]
		public long TemplatePageId { get; private set; }

		[JsonProperty("ParentPageId")]
		public long? ParentPageId { get; set; }

		[JsonProperty("PageName")]
		public string PageName { get; set; }
	}
}
