using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Represents a string property defined on a <see cref="T:EntityDefinitionResource" />.
    /// </summary>
    public class StringPropertyDefinition : PropertyDefinition
    {
        /// <summary>
        /// Gets or sets the content type of the content in the property; that is, whether the property holds plain or rich text.
        /// </summary>
        [JsonProperty("content_type")]
        public StringContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets values in this property must validate against a regex expression.
        /// </summary>
        [JsonProperty("validation_expression")]
        public string ValidationExpression { get; set; }
    }
}
