using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Notifications
{
    /// <summary>
    /// Body of a notification post: the recipients (null for everyone), the channels and the
    /// template's parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DistributeNotificationResource
    {
        [JsonProperty("recipients")]
        public List<Link> Recipients { get; set; }

        [JsonProperty("channels")]
        public List<string> Channels { get; set; }

        [JsonProperty("parameters")]
        public JObject Parameters { get; set; }
    }
}
