/*
 * Describes one portal language: its id, name, culture string, path, and a label translated per
 * culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class LanguageResource : Resource
  {
    /// <summary>
    /// Label starts as an empty dictionary, so it is not null unless set to null; by default
    /// Json.NET adds incoming label entries to this instance.
    /// </summary>
    public LanguageResource()
    {
      Label = new Dictionary<CultureInfo, string>();
    }

    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("culture")]
    public string Culture { get; set; }

		/// <summary>
		/// Url relative to the portal
		/// </summary>
		[JsonProperty("path")]
    public string Path { get; set; }

    [JsonProperty("label")]
    public Dictionary<CultureInfo, string> Label { get; set; }
  }
}
