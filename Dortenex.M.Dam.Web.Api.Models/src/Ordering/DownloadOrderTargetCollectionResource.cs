namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    /// <summary>
    /// The download order target collection resource.
    /// </summary>
    public class DownloadOrderTargetCollectionResource : ListResource<DownloadOrderTargetResource>
    {
        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        [JsonProperty("order")]
        public Link Order { get; set; }
    }
}
