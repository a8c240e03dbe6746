/*
 * Command body naming the entities to delete by numeric ids and, optionally, by string
 * identifiers, which stay null when omitted.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Commands
{
    public class DeleteEntitiesCommandResource : Resource
    {
        [JsonProperty("ids")]
        public ICollection<long> Ids { get; set; } = default!;

        [JsonProperty(PropertyName = "identifiers")]
        public ICollection<string>? Identifiers { get; set; }
    }
}
