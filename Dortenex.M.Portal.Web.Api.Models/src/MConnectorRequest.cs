/*
 * Request body with one page URL, read from page_url into a Uri.
 */
using System;
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class MConnectorRequest
	{
		[JsonProperty("page_url")]
		public Uri PageUrl { get; set; }
	}
}
