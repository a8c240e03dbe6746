/*
 * String property definition that adds a content type and a validation expression to the
 * PropertyDefinition fields for Json.NET.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class StringPropertyDefinition : PropertyDefinition
    {
        [JsonProperty("content_type")]
        public StringContentType ContentType { get; set; }

        [JsonProperty("validation_expression")]
        public string ValidationExpression { get; set; }
    }
}
