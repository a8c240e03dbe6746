/*
 * Returns what a caller needs to reach a rendition file: its key, gateway link, watermark value
 * and file name.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    public class RenditionInfoResponse
    {
        [JsonProperty("file_key")]
        public string Key { get; set; }

        [JsonProperty("gateway_link")]
        public Link GatewayLink { get; set; }

        [JsonProperty("watermark")]
        public string Watermark { get; set; }

        [JsonProperty("file_name")]
        public string FileName { get; set; }
    }
}
