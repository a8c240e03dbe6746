/*
 * One column of a portal row: an integer width and the components it holds.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class PortalColumnResource : Resource
	{
		[JsonProperty("width")]
		public int Width { get; set; }

		/// <summary>
		/// The items are typed as object, and ComponentConverter decides for each item whether it
		/// becomes a PageComponent or a PortalManagementPageComponentResource.
		/// </summary>
		[JsonProperty("components", ItemConverterType = typeof (ComponentConverter), DefaultValueHandling = DefaultValueHandling.Ignore)]
		public List<object> Components { get; set; } = new List<object>();
	}
}
