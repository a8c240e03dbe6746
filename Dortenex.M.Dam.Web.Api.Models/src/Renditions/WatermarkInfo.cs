namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The watermark info.
    /// </summary>
    public class WatermarkInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether gateway enabled.
        /// </summary>
        [JsonProperty("gateway_enabled")]
        public bool GatewayEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether delivery enabled.
        /// </summary>
        [JsonProperty("delivery_enabled")]
        public bool DeliveryEnabled { get; set; }
    }
}
