using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.WebClient.Resources.Upload
{
    /// <summary>
    /// Identifiers returned when an upload URI is created, kept exactly as the strings received.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class CreateUploadUriResponseBody
    {
        [JsonProperty("upload_identifier")]
        public string UploadIdentifier { get; set; }

        [JsonProperty("file_identifier")]
        public string FileIdentifier { get; set; }

        [JsonProperty("storage_identifier")]
        public string StorageIdentifier { get; set; }
    }
}
