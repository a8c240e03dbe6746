/*
 * Search hit holding an optional link and an optional full EntityResource; each is left out of
 * serialized JSON when null.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class SearchDocumentResource : Resource
    {
        [JsonProperty("link", NullValueHandling = NullValueHandling.Ignore)]
        public Link Link { get; set; }

        [JsonProperty("entity", NullValueHandling = NullValueHandling.Ignore)]
        public EntityResource Entity { get; set; }
    }
}
