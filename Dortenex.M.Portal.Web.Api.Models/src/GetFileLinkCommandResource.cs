/*
 * Command body asking for a link to an asset rendition; longevity and asset_id are int, so absent
 * keys read as 0.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class GetFileLinkCommandResource : Resource
	{
		[JsonProperty("rendition_name")]
		public string RenditionName { get; set; }

		[JsonProperty("longevity")]
		public int Longevity { get; set; }

		[JsonProperty("asset_id")]
		public int AssetId { get; set; }
	}
}
