/*
 * A JSON body part that names an upload configuration and its parameters, written under the name
 * and parameters keys.
 */
using Newtonsoft.Json;
using Dortenex.M.Sdk.Utilities;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.WebClient.Resources.Upload
{
    class UploadConfiguration
    {
        public UploadConfiguration(string name, IDictionary<string, object> parameters = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            Name = name;
            // Missing parameters default to an empty dictionary, which serializes as {} rather
            // than null.
            Parameters = parameters ?? new Dictionary<string, object>();
        }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "parameters")]
        public IDictionary<string, object> Parameters { get; set; }
    }
}
