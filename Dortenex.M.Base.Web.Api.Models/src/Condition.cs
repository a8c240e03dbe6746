using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Condition of a policy rule: the entities it applies to, directly or through their children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Condition
    {
        [JsonProperty("direct_entities")]
        public List<Link> DirectEntities { get; set; } = new List<Link>();

        [JsonProperty("entities")]
        public List<Link> Entities { get; set; } = new List<Link>();
    }
}
