/*
 * Command body reporting a speed test: a status plus ping, download and upload results for the
 * portal and for delivery. Every measurement is a string, so the model does no numeric parsing or
 * unit handling.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class LogSpeedTestCommandResource : Resource
	{
		[JsonProperty("testStatus")]
		public string TestStatus { get; set; }

		[JsonProperty("portalPing")]
		public string PortalPing { get; set; }

		[JsonProperty("portalDownload")]
		public string PortalDownload { get; set; }

		[JsonProperty("portalUpload")]
		public string PortalUpload { get; set; }

		[JsonProperty("deliveryPing")]
		public string DeliveryPing { get; set; }

		[JsonProperty("deliveryDownload")]
		public string DeliveryDownload { get; set; }

		[JsonProperty("deliveryUpload")]
		public string DeliveryUpload { get; set; }
	}
}
