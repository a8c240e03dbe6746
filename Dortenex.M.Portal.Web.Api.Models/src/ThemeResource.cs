/*
 * Theme response that links to its stylesheets, favicon, logo and fonts, each as a Link, on top of
 * the base Resource members.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class ThemeResource : Resource
    {
        [JsonProperty("mainCssUrl")]
        public Link MainCssUrl { get; set; }

        [JsonProperty("styleCssUrl")]
        public Link StyleCssUrl { get; set; }

        [JsonProperty("customCssUrl")]
        public Link CustomCssUrl { get; set; }

        [JsonProperty("typographyCssUrl")]
        public Link TypographyCssUrl { get; set; }

        [JsonProperty("printCssUrl")]
        public Link PrintCssUrl { get; set; }

        [JsonProperty("faviconUrl")]
        public Link FaviconUrl { get; set; }

        [JsonProperty("logoUrl")]
        public Link LogoUrl { get; set; }

        /// <summary>
        /// Starts as an empty list so font links can be added without a null check, and it is
        /// serialized even when empty.
        /// </summary>
        [JsonProperty("fontUrls")]
        public List<Link> FontUrls { get; set; } = new List<Link>();
    }
}
