/*
 * Command body for creating a content page, with public setters. The parent and template page ids
 * are nullable, so an absent key stays null rather than 0. The JSON key layout maps to LayoutName.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class CreateEditorialContentPageCommandResource : Resource
	{
		[JsonProperty("parentPageId")]
		public long? ParentPageId { get; set; }

		[JsonProperty("pageName")]
		public string PageName { get; set; }

		[JsonProperty("layout")]
		public string LayoutName { get; set; }

		[JsonProperty("templatePageId")]
		public long? TemplatePageId { get; set; }

		[JsonProperty("definition")]
		public string Definition { get; set; }

		[JsonProperty("routeName")]
		public string RouteName { get; set; }

		[JsonProperty("template")]
		public string Template { get; set; }
	}
}
