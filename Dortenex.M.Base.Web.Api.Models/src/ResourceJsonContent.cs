using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A JSON request body serialized with the shared REST settings.
    /// </summary>
    public class ResourceJsonContent : StringContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceJsonContent"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ResourceJsonContent(object value)
            : base(JsonConvert.SerializeObject(value, RestJsonSerializerSettings.Default))
        {
            // Replaces the content type StringContent sets by default, so the body is labelled
            // application/json. The parsed value carries no charset.
            Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");
        }
    }
}
