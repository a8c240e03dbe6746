/*
 * The deserialization target for an upload response, mapping its snake_case asset_identifier,
 * message, success and asset_id fields onto these properties.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.WebClient.Resources.Upload
{
    [ExcludeFromCodeCoverage]
    class UploadAssetResponseBody
    {
        [JsonProperty("asset_identifier")]
        public string AssetIdentifier { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("asset_id")]
        public long AssetId { get; set; }
    }
}
