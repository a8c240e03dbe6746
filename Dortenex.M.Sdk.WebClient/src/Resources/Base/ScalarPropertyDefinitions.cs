using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    /// <summary>
    /// The property definitions that carry nothing beyond the base, told apart by their type
    /// ("Boolean", "DateTime", "DateTimeOffset", "Decimal") in MemberDefinitionResourceConverter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class BooleanPropertyDefinition : PropertyDefinition
    {
    }

    [ExcludeFromCodeCoverage]
    internal class DateTimePropertyDefinition : PropertyDefinition
    {
    }

    [ExcludeFromCodeCoverage]
    internal class DateTimeOffsetPropertyDefinition : PropertyDefinition
    {
    }

    [ExcludeFromCodeCoverage]
    internal class DecimalPropertyDefinition : PropertyDefinition
    {
    }
}
