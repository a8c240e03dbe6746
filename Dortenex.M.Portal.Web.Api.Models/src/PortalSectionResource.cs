/*
 * A portal section with a name and its rows, serialized by Json.NET on top of the base Resource
 * members.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class PortalSectionResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The list starts empty, and DefaultValueHandling.Ignore drops the rows key only when it
        /// is null, so an empty list is still written.
        /// </summary>
        [JsonProperty("rows", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<IPortalRowResource> Rows { get; set; } = new List<IPortalRowResource>();
    }
}
