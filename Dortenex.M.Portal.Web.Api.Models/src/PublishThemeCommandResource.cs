/*
 * Command body naming a theme, a page and whether to publish; missing fields leave both ids at 0
 * and Publish false.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class PublishThemeCommandResource : Resource
    {
        [JsonProperty("theme_id")]
        public long ThemeId { get; set; }

        [JsonProperty("publish")]
        public bool Publish { get; set; }

        [JsonProperty("page_id")]
        public long PageId { get; set; }
    }
}
