/*
 * Property definition for JSON values, adding an optional content type.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class JsonPropertyDefinition : PropertyDefinition
    {
        /// <summary>
        /// Nullable, so a definition without a content type reads as null.
        /// </summary>
        [JsonProperty("content_type")]
        public JsonContentType? ContentType { get; set; }
    }
}
