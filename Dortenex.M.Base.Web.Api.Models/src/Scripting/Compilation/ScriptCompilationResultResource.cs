using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models.Scripting.Compilation
{
    /// <summary>
    /// Result of compiling a script; Failures holds per-diagnostic details.
    /// </summary>
    public class ScriptCompilationResultResource : Resource
    {
        /// <summary>
        /// Gets or sets the message of the returned result.
        /// </summary>
        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the output of the returned result.
        /// </summary>
        [JsonProperty("output", NullValueHandling = NullValueHandling.Ignore)]
        public string Output { get; set; }

        /// <summary>
        /// Gets or sets whether the script compiled successfully.
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the list of diagnostics of the compilation result.
        /// </summary>
        [JsonProperty("failures", NullValueHandling = NullValueHandling.Ignore)]
        public List<ScriptCompilationFailureResource> Failures { get; set; } 
            = new List<ScriptCompilationFailureResource>();
    }
}
