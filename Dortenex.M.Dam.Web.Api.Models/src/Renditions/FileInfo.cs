namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// Describes one stored file by its key, optional metadata given as raw JSON per name, and a
    /// delivery link.
    /// </summary>
    public class FileInfo
    {
        [JsonProperty("file_key")]
        public string FileKey { get; set; }

        /// <summary>
        /// A null metadata map is left out of the serialized JSON.
        /// </summary>
        [JsonProperty("metadata", NullValueHandling = NullValueHandling.Ignore)]
        public IDictionary<string, JToken> Metadata { get; set; }

        [JsonProperty("delivery_link")]
        public Link DeliveryLink { get; set; }
    }
}
