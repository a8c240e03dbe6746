/*
 * A JSON body part that names an upload action and its parameters, serialized under the name and
 * parameters keys.
 */
using Newtonsoft.Json;
using Dortenex.M.Sdk.Utilities;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.WebClient.Resources.Upload
{
    class UploadAction
    {
        public UploadAction(string name, IDictionary<string, object> parameters = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            Name = name;
            // A null argument becomes an empty dictionary, so the JSON carries {} instead of null.
            Parameters = parameters ?? new Dictionary<string, object>();
        }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "parameters")]
        public IDictionary<string, object> Parameters { get; set; }
    }
}
