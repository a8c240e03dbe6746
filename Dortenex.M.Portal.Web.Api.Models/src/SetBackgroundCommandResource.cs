/*
 * Sets a page's background from an asset, with a position and a rendition name.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class SetBackgroundCommandResource : Resource
    {
        [JsonProperty("pageId")]
        public long PageId { get; set; }

        /// <summary>
        /// Nullable, so a missing or null assetId stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("assetId")]
        public long? AssetId { get; set; }

        [JsonProperty("position")]
        public string Position { get; set; }

        [JsonProperty("renditionName")]
        public string RenditionName { get; set; }
    }
}
