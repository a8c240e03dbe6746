namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The file type.
    /// </summary>
    public class FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileType"/> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public FileType(FileExtension extension)
        {
            // The extension is fixed at construction; the private setter allows no later change.
            Extension = extension;
        }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        [JsonProperty("extension")]
        [JsonConverter(typeof(StringEnumConverter))]
        public FileExtension Extension { get; private set; }
    }
}
