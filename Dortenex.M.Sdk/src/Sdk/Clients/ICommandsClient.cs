using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods related to commands in the M.
    /// </summary>
    public interface ICommandsClient
    {
        #region Public 

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="arguments">The arguments to use when calling the command.</param>
        /// <returns>The return value from the command.</returns>
        Task<JToken> ExecuteCommandAsync(string @namespace, string command, JObject arguments = null);

        #endregion Public
    }
}
