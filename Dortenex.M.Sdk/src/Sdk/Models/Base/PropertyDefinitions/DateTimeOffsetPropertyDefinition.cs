using System;

namespace Dortenex.M.Sdk.Models.Base.PropertyDefinitions
{
    /// <summary>
    /// Represents a definition of a DateTimeOffset in M.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Models.Base.PropertyDefinitions.PropertyDefinitionBase" />
    public class DateTimeOffsetPropertyDefinition : PropertyDefinitionBase
    {
        /// <summary>
        /// Gets the type that represents this <see cref="T:Dortenex.M.Sdk.Contracts.Base.IPropertyDefinition" />.
        /// </summary>
        /// <value>The data type.</value>
        public override Type DataType => typeof(DateTimeOffset);
    }
}
