/*
 * Command body carrying a batch size, which is 400 when the JSON omits batch_size.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Commands
{
    public class CheckReferenceIntegrityResource : Resource
    {
        [JsonProperty("batch_size")]
        public int BatchSize { get; set; } = 400;
    }
}
