/*
 * A portal row: raw JToken settings plus the columns it holds.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PortalRowResource : Resource, IPortalRowResource
	{
		[JsonProperty("settings")]
		public JToken Settings { get; set; }

		/// <summary>
		/// Starts as an empty list. DefaultValueHandling.Ignore drops the key only when the list is
		/// null, because an empty list differs from the null default and is written as [].
		/// </summary>
		[JsonProperty("columns", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public List<PortalColumnResource> Columns { get; set; } = new List<PortalColumnResource>();
	}
}
