/*
 * Describes what a download order supports: the target file extensions and the processing options
 * that can be applied.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Dortenex.M.Dam.Web.Api.Models.Processing;

    /// <summary>
    /// The download order profile resource.
    /// </summary>
    public class DownloadOrderProfileResource
    {
        /// <summary>
        /// Both lists start empty, so code can add to them without first checking for null.
        /// </summary>
        public DownloadOrderProfileResource()
        {
            this.SupportedFileTargets = new List<FileExtension>();
            this.ProcessingOptions = new List<ProcessingOptionResource>();
        }

        /// <summary>
        /// The JSON key differs from the property name, and each extension is written as its enum
        /// name, not its number.
        /// </summary>
        [JsonProperty("supportedConversionTypes", ItemConverterType = typeof(StringEnumConverter))]
        public IList<FileExtension> SupportedFileTargets { get; internal set; }

        [JsonProperty("processingOptions")]
        public IList<ProcessingOptionResource> ProcessingOptions { get; private set; }
    }
}
