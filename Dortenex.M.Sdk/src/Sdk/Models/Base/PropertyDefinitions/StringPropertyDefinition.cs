using System;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base.PropertyDefinitions
{
    /// <summary>
    /// Represents a definition of a string in M.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Models.Base.PropertyDefinitions.PropertyDefinitionBase" />
    public class StringPropertyDefinition : PropertyDefinitionBase
    {
        /// <summary>
        /// Gets the type that represents this <see cref="T:Dortenex.M.Sdk.Contracts.Base.IPropertyDefinition" />.
        /// </summary>
        /// <value>The data type.</value>
        public override Type DataType => typeof(string);

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public StringContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the validation expression.
        /// </summary>
        /// <value>The validation expression.</value>
        public string ValidationExpression { get; set; }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        /// <value>The name of the data source.</value>
        public string DataSourceName { get; set; }
    }
}
