/*
 * Wraps a value as a string body, serialized with the shared REST JSON settings and labeled with
 * an application/json content type.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <inheritdoc cref="StringContent" />
    /// <summary>
    /// Serializes object to json.
    /// </summary>
    public class JsonContent : StringContent
    {
        /// <inheritdoc />
        public JsonContent(object value)
            : base(JsonConvert.SerializeObject(value, RestJsonSerializerSettings.Default))
        {
            // Replaces the text/plain content type that StringContent sets by default.
            Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
        }
    }
}
