using Dortenex.M.Sdk.WebClient.Contracts.Upload;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.WebClient.Models.Upload
{
    /// <summary>
    /// A file upload request.
    /// </summary>
    public class UploadRequest
    {
        /// <summary>
        /// Construct an new instance.
        /// </summary>
        /// <param name="source">Contains the information about how the upload is performed.</param>
        /// <param name="configurationName">The name of the configuration to use.</param>
        /// <param name="actionName">The name of the action to use.</param>
        public UploadRequest(IUploadSource source, string configurationName, string actionName)
        {
            // No argument is checked here, so null source or names pass through to whoever sends
            // the request.
            Source = source;
            ConfigurationName = configurationName;
            ActionName = actionName;
        }

        /// <summary>
        /// Contains the information about how the upload is performed.
        /// </summary>
        public IUploadSource Source { get; }

        /// <summary>
        /// The name of the configuration to use.
        /// </summary>
        public string ConfigurationName { get; }

        /// <summary>
        /// The parameters that belong to the configuration.
        /// </summary>
        public IDictionary<string, object> ConfigurationParameters { get; set; }

        /// <summary>
        /// The name of the action to use.
        /// </summary>
        public string ActionName { get; }

        /// <summary>
        /// The parameters that belong to the action
        /// </summary>
        public IDictionary<string, object> ActionParameters { get; set; }
    }
}
