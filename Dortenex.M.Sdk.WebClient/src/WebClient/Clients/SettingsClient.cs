/*
 * Binds SettingsClientBase to the extended client; all behaviour comes from the base class.
 */
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class SettingsClient : SettingsClientBase
    {
        public SettingsClient(IExtendedMClient client)
            : base(client)
        {

        }
    }
}
