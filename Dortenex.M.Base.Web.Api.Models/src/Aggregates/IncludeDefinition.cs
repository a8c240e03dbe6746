using System.Collections.Generic;
using Dortenex.M.Base.Web.Api.Models.Resharper;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Base.Web.Api.Models.Aggregates
{
    /// <summary>
    /// The include definition.
    /// </summary>
    public class IncludeDefinition
    {
        /// <summary>
        /// The relation name to process
        /// </summary>
        [JsonProperty(PropertyName = "name", Required = Required.Always)]
        [NotNull]
        public string Name { get; set; } = default!;

        /// <summary>
        /// The role of the relation to process.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        [JsonProperty(PropertyName = "role", Required = Required.AllowNull)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Role? Role { get; set; }

        /// <summary>
        /// The amount of relations to retrieve
        /// </summary>
        [JsonProperty(PropertyName = "take", NullValueHandling = NullValueHandling.Ignore)]
        public int? Take { get; set; }

        /// <summary>
        /// An array of references to the member groups that will be loaded.
        /// </summary>
        [JsonProperty(PropertyName = "groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? Groups { get; set; }

        /// <summary>
        /// An array of references to the members that will be loaded.
        /// This needs to contain the "self_" prefixed references to be populated on the target.
        /// </summary>
        [JsonProperty(PropertyName = "members", NullValueHandling = NullValueHandling.Ignore)]
        public List<string>? Members { get; set; }

        /// <summary>
        /// The child includes
        /// </summary>
        /// <value>
        /// The includes.
        /// </value>
        [JsonProperty(PropertyName = "includes", NullValueHandling = NullValueHandling.Ignore)]
        [CanBeNull]
        public List<IncludeDefinition>? Includes { get; set; }

        /// <summary>
        /// An array of permissions to load.
        /// </summary>
        /// <remarks>Relations are loaded without permissions by default.</remarks>
        [JsonProperty("permissionsToLoad", NullValueHandling = NullValueHandling.Ignore)]
        [CanBeNull]
        public List<string>? PermissionsToLoad { get; set; }
    }
}
