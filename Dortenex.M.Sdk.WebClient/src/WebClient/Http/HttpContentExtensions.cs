using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Extension methods for <see cref="HttpContent"/>.
    /// </summary>
    public static class HttpContentExtensions
    {
        /// <summary>
        /// Reads the given http content as a json object.
        /// </summary>
        /// <param name="content">The http content to deserialize.</param>
        /// <returns>The parsed json token, or null when the content is empty.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <see cref="content"/> was null.</exception>
        public static async Task<JToken> ReadAsJsonAsync(this HttpContent content)
        {
            SdkGuard.NotNull(nameof(content), content);

            var json = await content.ReadAsStringAsync().ConfigureAwait(false);
            // Empty content yields null instead of a parse error. Whitespace-only content still
            // reaches Parse and throws.
            if (!string.IsNullOrEmpty(json))
            {
                return JToken.Parse(json);
            }

            return null;
        }

        /// <summary>
        /// Reads the http content and attempts to deserialize into an object of type <see cref="T"/>.
        /// </summary>
        /// <typeparam name="T">The type of instance to deserialize to.</typeparam>
        /// <param name="content">The http content to deserialize.</param>
        /// <returns>The deserialized instance.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <see cref="content"/> was null.</exception>
        public static async Task<T> ReadAsJsonAsync<T>(this HttpContent content)
        {
            SdkGuard.NotNull(nameof(content), content);

            var j = await content.ReadAsStringAsync().ConfigureAwait(false);
            // Empty content makes DeserializeObject return default(T) rather than throw. The
            // shared REST settings keep this in line with how the rest of the client serializes.
            return JsonConvert.DeserializeObject<T>(j, RestJsonSerializerSettings.Default);
        }
    }
}
