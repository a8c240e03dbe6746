/*
 * Maps string keys to category links, starting from an empty dictionary so the map is non-null
 * until replaced.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class SettingsResource : Resource
    {
        [JsonProperty("categories")]
        public Dictionary<string, Link> Categories { get; set; }

        public SettingsResource()
        {
            Categories = new Dictionary<string, Link>();
        }
    }
}
