namespace Dortenex.M.Dam.Web.Api.Models
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// The user rendition count resource.
    /// </summary>
    public class UserRenditionCountResource : Resource
    {
        /// <summary>
        /// Gets or sets the user rendition count.
        /// </summary>
        [JsonProperty("user_rendition_count")]
        public int UserRenditionCount { get; set; }
    }
}
