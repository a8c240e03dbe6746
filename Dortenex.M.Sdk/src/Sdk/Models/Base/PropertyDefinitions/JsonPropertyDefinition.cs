using System;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Models.Base.PropertyDefinitions
{
    /// <summary>
    /// Represents an instance of a <see cref="JToken"/> in M.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Models.Base.PropertyDefinitions.PropertyDefinitionBase" />
    public class JsonPropertyDefinition : PropertyDefinitionBase
    {
        /// <summary>
        /// Gets the type that represents this <see cref="T:Dortenex.M.Sdk.Contracts.Base.IPropertyDefinition" />.
        /// </summary>
        /// <value>The data type.</value>
        public override Type DataType => typeof(JToken);
    }
}
