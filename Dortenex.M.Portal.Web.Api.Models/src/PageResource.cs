/*
 * Full page as delivered to the portal: identity, localized title and path, flags, layout,
 * components grouped by zone, sections, menus, languages, contexts, messages and bundles. Nothing
 * is initialized, so any collection the server leaves unset is null in the model.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PageResource : Resource
	{
		[JsonProperty("id")]
		public long Id { get; set; }

		[JsonProperty("identifier")]
    public string Identifier { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("title")]
		public Dictionary<CultureInfo, string> Title { get; set; }

		/// <summary>
		/// Localized path with one entry per culture, unlike the single path string in
		/// LanguageResource.
		/// </summary>
		[JsonProperty("path")]
		public Dictionary<CultureInfo, string> Path { get; set; }

		[JsonProperty("data")]
		public JToken Data { get; set; }

		[JsonProperty("is_title_visible")]
		public bool IsTitleVisible { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }

        [JsonProperty("is_in_sitemap")]
        public bool IsInSiteMap { get; set; }

        [JsonProperty("is_in_menu")]
        public bool IsInMenu { get; set; }

		[JsonProperty("layout")]
		public PageLayout Layout { get; set; }

		/// <summary>
		/// Maps each zone name to the PageComponent objects placed in it; these are typed directly,
		/// unlike PortalColumnResource.Components, so ComponentConverter is not involved.
		/// </summary>
		[JsonProperty("zones")]
		public Dictionary<string, IEnumerable<PageComponent>> Zones { get; set; }

		[JsonProperty("sections")]
		public ICollection<PortalSectionResource> Sections { get; set; }

		/// <summary>
		/// Same shape as MenuItemsResource.Menus: each menu name maps to its top-level items.
		/// </summary>
		[JsonProperty("menus")]
		public Dictionary<string, List<MenuItem>> Menus { get; set; }

		[JsonProperty("languages")]
		public List<LanguageResource> Languages { get; set; }

		[JsonProperty("contexts")]
    public ICollection<string> Contexts { get; set; }

		[JsonProperty("messages")]
		public JToken Messages { get; set; }

		[JsonProperty("bundles")]
		public List<string> Bundles { get; set; }

		[JsonProperty("back_destination")]
		public string BackDestination { get; set; }
	}
}
