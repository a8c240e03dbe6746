/*
 * Holds a resource's list of permission names.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class PermissionsResource : Resource
    {
        [JsonProperty("permissions")]
        public List<string> Permissions { get; set; }
    }
}
