namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The file extension value.
    /// </summary>
    public class FileExtensionValue : ProcessingParameterValue<FileExtension>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileExtensionValue"/> class.
        /// </summary>
        /// <param name="ext">The extension.</param>
        public FileExtensionValue(FileExtension ext)
        {
            // Wraps one file extension as a processing value.
            Value = ext;
        }
    }
}
