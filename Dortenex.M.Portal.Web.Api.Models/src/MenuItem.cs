/*
 * One node of a menu tree: display fields, a relative URL string beside a Link-typed url, flags,
 * and child nodes in items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class MenuItem
  {
		[JsonProperty("id")]
		public long Id { get; set; }

		[JsonProperty("name")]
    public string Name { get; set; }

	  [JsonProperty("title")]
	  public string Title { get; set; }

	  [JsonProperty("icon")]
	  public string Icon { get; set; }

	  [JsonProperty("active")]
	  public bool IsActive { get; set; }

		[JsonProperty("relativeurl")]
	  public string RelativeUrl { get; set; }

		[JsonProperty("url")]
	  public Base.Web.Api.Models.Link Url { get; set; }

		[JsonProperty("disable_menu")]
	  public bool DisableMenu { get; set; }

		/// <summary>
		/// Not initialized, so a leaf read from JSON without items has null here, not an empty
		/// list; code that walks the tree must check for null.
		/// </summary>
		[JsonProperty("items")]
		public List<MenuItem> Items { get; set; }
  }
}
