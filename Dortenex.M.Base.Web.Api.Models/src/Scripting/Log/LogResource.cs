using Newtonsoft.Json;
using System;

namespace Dortenex.M.Base.Web.Api.Models.Scripting.Log
{
    /// <summary>
    /// A single script log entry as returned by the API.
    /// </summary>
    public class LogResource : Resource
    {
        /// <summary>
        /// Gets or sets the timestamp of the log entry.
        /// </summary>
        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets the log level of the log entry.
        /// </summary>
        [JsonProperty("level")]
        public int LogLevel => (int)Severity;

        /// <summary>
        /// Gets or sets the log severity of the log entry.
        /// </summary>
        [JsonProperty("severity")]
        public LogLevel Severity { get; set; }

        /// <summary>
        /// Gets or sets the message of the log entry.
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
