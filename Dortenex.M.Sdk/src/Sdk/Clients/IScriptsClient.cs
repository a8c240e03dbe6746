using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods related to scripts in the M.
    /// </summary>
    public interface IScriptsClient
    {
        #region Public 

        /// <summary>
        /// Executes an action script.
        /// </summary>
        /// <param name="identifier">The identifier of the action script to execute.</param>
        /// <param name="arguments">The arguments which are available in the script.</param>
        /// <returns>The value which was returned by the action script.</returns>
        Task<JToken> ExecuteActionScriptAsync(string identifier, JToken arguments = null);

        #endregion Public
    }
}
