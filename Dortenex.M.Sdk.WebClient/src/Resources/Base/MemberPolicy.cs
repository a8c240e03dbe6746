/*
 * Grants read and write rights for one target member, optionally tied to a definition link.
 */
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class MemberPolicy
    {
        /// <summary>
        /// The key must be present but may be null, and a null definition is still written.
        /// </summary>
        [JsonProperty("definition", DefaultValueHandling = DefaultValueHandling.Include, Required = Required.AllowNull)]
        public Link Definition { get; set; }

        /// <summary>
        /// These three keys must appear in the JSON with non-null values, or reading fails.
        /// </summary>
        [JsonProperty("target", Required = Required.Always)]
        public string Target { get; set; }

        [JsonProperty("can_read", Required = Required.Always)]
        public bool CanRead { get; set; }

        [JsonProperty("can_write", Required = Required.Always)]
        public bool CanWrite { get; set; }
    }
}
