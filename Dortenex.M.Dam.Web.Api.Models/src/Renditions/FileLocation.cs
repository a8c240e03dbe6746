namespace Dortenex.M.Dam.Web.Api.Models.Renditions
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// The file location.
    /// </summary>
    public class FileLocation
    {
        /// <summary>
        /// Gets or sets the location of the file.
        /// </summary>
        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets The file information in the file location.
        /// </summary>
        [JsonProperty("files")]
        public IList<FileInfo> Files { get; set; }
    }
}
