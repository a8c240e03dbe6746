/*
 * Translation values keyed by string, belonging to one identifier.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;

namespace Dortenex.M.Portal.Web.Api.Models
{
    public class SavePortalTranslationCommandResource : Resource
    {
        /// <summary>
        /// The setters are private, but the JsonProperty attributes let Json.NET assign both
        /// members when deserializing.
        /// </summary>
        [JsonProperty("values")]
        public IDictionary<string, string> Values { get; private set; }

        [JsonProperty("identifier")]
        public string Identifier { get; private set; }
    }
}
