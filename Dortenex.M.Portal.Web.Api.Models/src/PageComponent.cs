/*
 * Rendered page component with snake_case keys, except for uiVisibility. Data, settings, tile
 * data, messages and visualization stay raw JToken trees, so their shape depends on each component
 * type.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class PageComponent : IPageComponentBase
  {
		[JsonProperty("id")]
		public long Id { get; set; }
		[JsonProperty("identifier")]
		public string Identifier { get; set; }
		
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("type")]
		public string Type { get; set; }
		/// <summary>
		/// Localized title with one entry per culture, for example en-US mapped to its translated
		/// string.
		/// </summary>
		[JsonProperty("title")]
		public Dictionary<CultureInfo, string> Title { get; set; }
		[JsonProperty("is_title_visible")]
		public bool IsTitleVisible { get; set; }
		/// <summary>
		/// ComponentConverter keys on this JSON name: any object that carries is_visible is read as
		/// a PageComponent.
		/// </summary>
		[JsonProperty("is_visible")]
		public bool IsVisible { get; set; }
		[JsonProperty("is_nested")]
		public bool IsNested { get; set; }
		[JsonProperty("zone")]
		public string Zone { get; set; }
		[JsonProperty("data")]
		public JToken Data { get; set; }
		[JsonProperty("settings")]
		public JToken Settings { get; set; }
		[JsonProperty("uiVisibility")]
		public string UIVisibility { get; set; }
		[JsonProperty("tile_data")]
    public JToken TileData { get; set; }
		[JsonProperty("messages")]
		public JToken Messages { get; set; }
		[JsonProperty("visualization")]
		public JToken Visualization { get; set; }
  }
}
