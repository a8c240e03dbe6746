namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using Newtonsoft.Json;

    /// <summary>
    /// The file name value.
    /// </summary>
    public class FileNameValue : ProcessingParameterValue<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileNameValue"/> class.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        public FileNameValue(string fileName)
        {
            // Stores the file name as given, without validating it.
            Value = fileName;
        }
    }
}
