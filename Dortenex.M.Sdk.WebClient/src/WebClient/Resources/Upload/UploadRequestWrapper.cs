/*
 * A request body that pairs the file name and size with the configuration and action objects,
 * serialized under file_name, file_size, upload_configuration and action.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.WebClient.Resources.Upload
{
    class UploadRequestWrapper
    {
        [JsonProperty(PropertyName = "file_name")]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "file_size")]
        public long FileSize { get; set; }

        [JsonProperty(PropertyName = "upload_configuration")]
        public UploadConfiguration UploadConfiguration { get; set; }

        [JsonProperty(PropertyName = "action")]
        public UploadAction Action { get; set; }
    }
}
