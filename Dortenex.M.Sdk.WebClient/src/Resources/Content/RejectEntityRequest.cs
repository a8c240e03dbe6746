using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Content
{
    /// <summary>
    /// Body of the lifecycle "reject" action.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class RejectEntityRequest
    {
        [JsonProperty("reason")]
        public string Reason { get; set; }
    }
}
