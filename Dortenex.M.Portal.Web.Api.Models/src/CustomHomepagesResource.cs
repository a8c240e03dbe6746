/*
 * Lists homepages as immutable entries; the list starts empty, so a result with no homepages is
 * written as [].
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class CustomHomepagesResource: Resource
	{
		[JsonProperty("homepages")]
		public List<CustomHomepage> Homepages { get; set; } = new List<CustomHomepage>();
	}

	public class CustomHomepage
	{
		/// <summary>
		/// With no parameterless constructor, Json.NET calls this one and matches parameters to
		/// keys by name, so the id and name guards also run on deserialization. Title is not
		/// checked and may be null.
		/// </summary>
		public CustomHomepage(long id, string name, string title)
		{
			Guard.ValidId(nameof(id), id);
			Guard.NotNullOrEmpty(nameof(name), name, false);

			Id = id;
			Name = name;
			Title = title;
		}

		[JsonProperty("id")]
		public long Id { get; }

		[JsonProperty("name")]
		public string Name { get; }

		[JsonProperty("title")]
		public string Title { get; }
	}
}
