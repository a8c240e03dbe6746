/*
 * Narrows a renditions query by rendition link names and by areas of use.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using Newtonsoft.Json;

    public class RenditionFilterResource
    {
        [JsonProperty("rendition_link_names")]
        public string[] RenditionLinkNames { get; set; }

        [JsonProperty("areas_of_use")]
        public string[] AreasOfUse { get; set; }
    }
}
