using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models.Scripting.ActionScript
{
    /// <summary>
    /// Result of running an action script; either Output or Error may be left out of the JSON.
    /// </summary>
    public class ActionScriptResource : Resource
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the output of the action script.
        /// </summary>
        [JsonProperty("output", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public JToken Output { get; set; }

        /// <summary>
        /// Gets or sets the error of the action script.
        /// </summary>
        [JsonProperty("error", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Error { get; set; }

        #endregion
    }
}
