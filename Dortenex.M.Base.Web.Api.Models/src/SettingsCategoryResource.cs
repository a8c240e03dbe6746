/*
 * Settings category with a name and a link to its settings.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SettingsCategoryResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("settings")]
        public Link Settings { get; set; }
    }
}
