/*
 * Base for API resources: a self link omitted when null, and a Modified time never serialized.
 */
using System;
using Newtonsoft.Json;
namespace Dortenex.M.Base.Web.Api.Models
{
    public class Resource
    {
        [JsonProperty("self", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Self { get; set; }

        [JsonIgnore]
        public DateTime? Modified { get; set; }
    }
}
