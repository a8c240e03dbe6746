/*
 * Base for the resources here. Self is omitted when null, and Json.NET ignores Modified both ways,
 * so only code sets it.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class Resource
    {
        [JsonProperty("self", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Self { get; set; }

        [JsonIgnore]
        public DateTime? Modified { get; set; }
    }
}
